/*
 * Reads and writes the Retenciones table in SQLite. Each row is mapped to an E_Retencion inside an
 * E_Retenciones collection, and Add, Update and Delete change single rows, the last two matched by
 * id. Each method opens a fresh connection from D_GeneralBD.CreateConnectionLite and disposes it,
 * with its command and reader, before returning, so calls share no state. BaseImponible and Monto
 * are read as double, ComprobanteID and Comprobante as 64-bit integers, Id and the two foreign ids
 * as int, and Fecha as DateTime. A NULL in any of these non-text columns makes Convert throw,
 * which aborts the whole read.
 */
using System;
using System.Data;
using System.Data.SQLite;
using System.Linq;


namespace Kiosco.Datos
{
    public class D_Retenciones
    {
        private D_GeneralBD.TipoProveedorDatos mOperacion = D_GeneralBD.TipoProveedorDatos.Lite;
        /// <summary>
        /// Returns every row, or an empty collection when the table has no rows.
        /// </summary>
        public E_Retenciones GetAll()
        {
            using (SQLiteConnection scn = D_GeneralBD.CreateConnectionLite())
            {
                scn.Open();
                using (SQLiteCommand cmd = new SQLiteCommand())
                {
                    cmd.Connection = scn;
                    cmd.CommandText = "SELECT  * FROM Retenciones";
                    E_Retenciones items = new E_Retenciones();
                    using (var rd = cmd.ExecuteReader())
                    {
                        // Each row becomes one new E_Retencion. ComprobanteID and Comprobante are
                        // two distinct columns, both read as Int64, so values beyond the int range
                        // still fit.
                        while (rd.Read())
                        {
                            E_Retencion item = new E_Retencion();
                            item.BaseImponible = Convert.ToDouble(rd["BaseImponible"]);
                            item.ComprobanteID = Convert.ToInt64(rd["ComprobanteID"]);
                            item.Id = Convert.ToInt32(rd["Id"]);
                            item.Comprobante = Convert.ToInt64(rd["Comprobante"]);
                            // Convert.ToDateTime returns a stored DateTime as is, but parses a
                            // text value using the current culture. How Fecha was stored therefore
                            // decides whether this line succeeds.
                            item.Fecha = Convert.ToDateTime(rd["Fecha"]);
                            item.Localidad = Convert.ToString(rd["Localidad"]);
                            item.Monto = Convert.ToDouble(rd["Monto"]);
                            // ObraSocialId and RetencionTipoId are read as Int32, so a stored
                            // value outside the int range makes Convert throw.
                            item.ObraSocialId = Convert.ToInt32(rd["ObraSocialId"]);
                            item.RetencionTipoId = Convert.ToInt32(rd["RetencionTipoId"]);
                            items.Add(item);
                        }
                        return items;
                    }
                }
            }
        }

        /// <summary>
        /// At most one row, chosen by SQLite because there is no ORDER BY.
        /// </summary>
        public E_Retenciones GetFirst()
        {
            using (SQLiteConnection scn = D_GeneralBD.CreateConnectionLite())
            {
                scn.Open();
                using (SQLiteCommand cmd = new SQLiteCommand())
                {
                    cmd.Connection = scn;
                    cmd.CommandText = "SELECT  * FROM Retenciones limit 1";
                    E_Retenciones items = new E_Retenciones();
                    using (var rd = cmd.ExecuteReader())
                    {
                        while (rd.Read())
                        {
                            E_Retencion item = new E_Retencion();
                            item.ComprobanteID = Convert.ToInt64(rd["ComprobanteID"]);
                            item.BaseImponible = Convert.ToDouble(rd["BaseImponible"]);
                            item.Id = Convert.ToInt32(rd["Id"]);
                            item.Comprobante = Convert.ToInt64(rd["Comprobante"]);
                            item.Fecha = Convert.ToDateTime(rd["Fecha"]);
                            item.Localidad = Convert.ToString(rd["Localidad"]);
                            item.Monto = Convert.ToDouble(rd["Monto"]);
                            item.ObraSocialId = Convert.ToInt32(rd["ObraSocialId"]);
                            item.RetencionTipoId = Convert.ToInt32(rd["RetencionTipoId"]);
                            items.Add(item);
                        }
                        return items;
                    }
                }
            }
        }

        /// <summary>
        /// Returns a one-element collection with the row whose ID equals id, or an empty collection
        /// when there is none. The mapping is the same as in GetAll, only with the assignments in a
        /// different order.
        /// </summary>
        public E_Retenciones GetOne(decimal id)
        {
            using (SQLiteConnection scn = D_GeneralBD.CreateConnectionLite())
            {
                scn.Open();
                using (SQLiteCommand cmd = new SQLiteCommand())
                {
                    cmd.Connection = scn;
                    cmd.CommandText = "SELECT * FROM Retenciones where ID=@id";
                    cmd.Parameters.Add("@id", DbType.Int32).Value = id;
                    cmd.Parameters.AddWithValue("@Id", id);

                    E_Retenciones items = new E_Retenciones();
                    using (var rd = cmd.ExecuteReader())
                    {
                        while (rd.Read())
                        {
                            E_Retencion item = new E_Retencion();
                            item.ComprobanteID = Convert.ToInt64(rd["ComprobanteID"]);
                            item.BaseImponible = Convert.ToDouble(rd["BaseImponible"]);
                            item.Id = Convert.ToInt32(rd["Id"]);
                            item.Comprobante = Convert.ToInt64(rd["Comprobante"]);
                            item.Fecha = Convert.ToDateTime(rd["Fecha"]);
                            item.Localidad = Convert.ToString(rd["Localidad"]);
                            item.Monto = Convert.ToDouble(rd["Monto"]);
                            item.ObraSocialId = Convert.ToInt32(rd["ObraSocialId"]);
                            item.RetencionTipoId = Convert.ToInt32(rd["RetencionTipoId"]);
                            items.Add(item);
                        }
                        return items;
                    }
                }
            }
        }

        /// <summary>
        /// Inserts a withholding; Id is not in the column list, so SQLite generates the key.
        /// Returns 1 once the insert completes.
        /// </summary>
        public int Add(E_Retencion item)
        {
            string sql = "";
            using (SQLiteConnection scn = D_GeneralBD.CreateConnectionLite())
            {
                scn.Open();
                using (SQLiteCommand cmd = new SQLiteCommand())
                {
                    cmd.Connection = scn;
                    // The eight placeholders pair by name with the AddWithValue calls below, not
                    // by their order. Fecha is bound as a DateTime value, and GetAll reads it back
                    // through Convert.ToDateTime.
                    sql = @"INSERT INTO Retenciones (ComprobanteID,Comprobante,Fecha,Monto,ObraSocialId,RetencionTipoId,BaseImponible,Localidad)
                        VALUES (@ComprobanteID,@Comprobante,@Fecha,@Monto,@ObraSocialId,@RetencionTipoId,@BaseImponible,@Localidad)";

                    cmd.CommandText = sql;


                    cmd.Parameters.AddWithValue("@ComprobanteID", item.ComprobanteID);
                    cmd.Parameters.AddWithValue("@Comprobante", item.Comprobante);
                    cmd.Parameters.AddWithValue("@Fecha", item.Fecha);
                    cmd.Parameters.AddWithValue("@Id", item.Id);
                    cmd.Parameters.AddWithValue("@Monto", item.Monto);
                    cmd.Parameters.AddWithValue("@ObraSocialId", item.ObraSocialId);
                    cmd.Parameters.AddWithValue("@RetencionTipoId", item.RetencionTipoId);
                    cmd.Parameters.AddWithValue("@BaseImponible", item.BaseImponible);
                    cmd.Parameters.AddWithValue("@Localidad", item.Localidad);
                    cmd.ExecuteNonQuery();
                    return 1;
                }
            }
        }

        /// <summary>
        /// Rewrites all eight data columns of the row whose id equals item.Id with the entity's
        /// current values. With no matching row the statement changes nothing and raises no error,
        /// because the count returned by ExecuteNonQuery is discarded.
        /// </summary>
        public void Update(E_Retencion item)
        {
            string sql = "";
            using (SQLiteConnection scn = D_GeneralBD.CreateConnectionLite())
            {
                scn.Open();
                using (SQLiteCommand cmd = new SQLiteCommand())
                {
                    cmd.Connection = scn;
                    sql = @"Update Retenciones 
                    set ComprobanteID=@ComprobanteID,
                    Comprobante=@Comprobante,
                    Fecha=@Fecha,
                    Localidad=@Localidad,
                    Monto=@Monto,
                    ObraSocialId=@ObraSocialId,
                    RetencionTipoId=@RetencionTipoId,
                    BaseImponible=@BaseImponible
                    where id=@Id";

                    cmd.CommandText = sql;

                    cmd.Parameters.AddWithValue("@ComprobanteID", item.ComprobanteID);
                    cmd.Parameters.AddWithValue("@Comprobante", item.Comprobante);
                    cmd.Parameters.AddWithValue("@Fecha", item.Fecha);
                    // The placeholders are matched by name, so the position of the @Id binding
                    // among the others does not matter to the WHERE clause.
                    cmd.Parameters.AddWithValue("@Id", item.Id);
                    cmd.Parameters.AddWithValue("@Localidad", item.Localidad);
                    cmd.Parameters.AddWithValue("@Monto", item.Monto);
                    cmd.Parameters.AddWithValue("@ObraSocialId", item.ObraSocialId);
                    cmd.Parameters.AddWithValue("@RetencionTipoId", item.RetencionTipoId);
                    cmd.Parameters.AddWithValue("@BaseImponible", item.BaseImponible);
                    cmd.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Deletes the row whose id matches; an id that matches nothing removes nothing and raises
        /// no error. ExecuteScalar runs the statement, and its result is ignored.
        /// </summary>
        public void Delete(int id)
        {
            string sql;
            using (SQLiteConnection scn = D_GeneralBD.CreateConnectionLite())
            {
                scn.Open();
                using (SQLiteCommand cmd = new SQLiteCommand())
                {
                    cmd.Connection = scn;
                    sql = @"delete from Retenciones                   
                    where id=@Id";

                    cmd.CommandText = sql;

                    cmd.Parameters.AddWithValue("@Id", id);
                    cmd.ExecuteScalar();
                }
            }
        }

    }
}
