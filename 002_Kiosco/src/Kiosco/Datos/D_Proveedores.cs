/*
 * Reads and writes the Proveedores table of a SQLite database. Three readers turn rows into
 * E_Proveedor objects inside an E_Proveedores collection, and Add, Update and Delete change single
 * rows, the last two matched by id. Every method opens its own connection through
 * D_GeneralBD.CreateConnectionLite, runs one command and lets the using blocks dispose the reader,
 * command and connection. Because of that, no state is shared between calls and they can be made
 * in any order. The table column Direccion is carried in the entity property Domicilio, both when
 * reading and through the @Domicilio parameter when writing.
 */
using System;
using System.Data;
using System.Data.SQLite;
using System.Linq;


namespace Kiosco.Datos
{
    public class D_Proveedores
    {
        private D_GeneralBD.TipoProveedorDatos mOperacion = D_GeneralBD.TipoProveedorDatos.Lite;
        /// <summary>
        /// Reads every row of Proveedores and fills each E_Proveedor as GetFirst does. With no rows,
        /// the result is an empty collection rather than null.
        /// </summary>
        public E_Proveedores GetAll()
        {
            // The connection lives only for this call; leaving the using block closes it, even
            // when a Convert call below throws.
            using (SQLiteConnection scn = D_GeneralBD.CreateConnectionLite())
            {
                scn.Open();
                using (SQLiteCommand cmd = new SQLiteCommand())
                {
                    cmd.Connection = scn;
                    cmd.CommandText = "SELECT * FROM Proveedores";
                    E_Proveedores items = new E_Proveedores();
                    using (var rd = cmd.ExecuteReader())
                    {
                        // Each Read moves to the next row. Columns are looked up by name, so a
                        // renamed column fails here at run time, not at compile time.
                        while (rd.Read())
                        {
                            E_Proveedor item = new E_Proveedor();
                            item.Nombre = Convert.ToString(rd["Nombre"]);
                            item.Id = Convert.ToInt32(rd["Id"]);
                            item.Cuit = Convert.ToString(rd["Cuit"]);
                            // The column is Direccion but the property is Domicilio; Add and
                            // Update write it back through the @Domicilio parameter.
                            item.Domicilio = Convert.ToString(rd["Direccion"]);
                            item.Email = Convert.ToString(rd["Email"]);
                            item.NombreComercial = Convert.ToString(rd["NombreComercial"]);
                            item.Observaciones = Convert.ToString(rd["Observaciones"]);
                            item.RazonSocial = Convert.ToString(rd["RazonSocial"]);
                            item.Telefono = Convert.ToString(rd["Telefono"]);
                            // Convert.ToInt32 throws on a NULL value, so a NULL Id or CondicionIva
                            // in any row aborts the whole read and nothing is returned. Text
                            // columns go through Convert.ToString instead.
                            item.CondicionIva = Convert.ToInt32(rd["CondicionIva"]);
                            items.Add(item);
                        }
                        // Returning from inside the nested using blocks still disposes the reader,
                        // then the command, then the connection.
                        return items;
                    }
                }
            }
        }

        /// <summary>
        /// Uses the same mapping as GetAll, but LIMIT 1 keeps at most one row, and without ORDER BY
        /// SQLite picks which one. An empty table gives an empty collection, so reading element 0
        /// of the result needs a count check first.
        /// </summary>
        public E_Proveedores GetFirst()
        {
            using (SQLiteConnection scn = D_GeneralBD.CreateConnectionLite())
            {
                scn.Open();
                using (SQLiteCommand cmd = new SQLiteCommand())
                {
                    cmd.Connection = scn;
                    cmd.CommandText = "SELECT  * FROM Proveedores limit 1";
                    E_Proveedores items = new E_Proveedores();
                    using (var rd = cmd.ExecuteReader())
                    {
                        while (rd.Read())
                        {
                            E_Proveedor item = new E_Proveedor();
                            item.Nombre = Convert.ToString(rd["Nombre"]);
                            item.Id = Convert.ToInt32(rd["Id"]);
                            item.Cuit = Convert.ToString(rd["Cuit"]);
                            item.Domicilio = Convert.ToString(rd["Direccion"]);
                            item.Email = Convert.ToString(rd["Email"]);
                            item.NombreComercial = Convert.ToString(rd["NombreComercial"]);
                            item.Observaciones = Convert.ToString(rd["Observaciones"]);
                            item.RazonSocial = Convert.ToString(rd["RazonSocial"]);
                            item.Telefono = Convert.ToString(rd["Telefono"]);
                            item.CondicionIva = Convert.ToInt32(rd["CondicionIva"]);
                            items.Add(item);
                        }
                        return items;
                    }
                }
            }
        }

        /// <summary>
        /// Returns a collection holding the row whose ID equals the given id, or an empty
        /// collection when no row matches. The value is bound as a parameter, not written into the
        /// SQL text.
        /// </summary>
        public E_Proveedores GetOne(decimal id)
        {
            using (SQLiteConnection scn = D_GeneralBD.CreateConnectionLite())
            {
                scn.Open();
                using (SQLiteCommand cmd = new SQLiteCommand())
                {
                    cmd.Connection = scn;
                    cmd.CommandText = "SELECT * FROM Proveedores where ID=@id";
                    cmd.Parameters.Add("@id", DbType.Int32).Value = id;
                    cmd.Parameters.AddWithValue("@Id", id);
                    E_Proveedores items = new E_Proveedores();
                    using (var rd = cmd.ExecuteReader())
                    {
                        while (rd.Read())
                        {
                            E_Proveedor item = new E_Proveedor();
                            item.Nombre = Convert.ToString(rd["Nombre"]);
                            item.Id = Convert.ToInt32(rd["Id"]);
                            item.Cuit = Convert.ToString(rd["Cuit"]);
                            item.Domicilio = Convert.ToString(rd["direccion"]);
                            item.Email = Convert.ToString(rd["Email"]);
                            item.NombreComercial = Convert.ToString(rd["NombreComercial"]);
                            item.Observaciones = Convert.ToString(rd["Observaciones"]);
                            item.RazonSocial = Convert.ToString(rd["RazonSocial"]);
                            item.Telefono = Convert.ToString(rd["Telefono"]);
                            item.CondicionIva = Convert.ToInt32(rd["CondicionIva"]);
                            items.Add(item);
                        }
                        return items;
                    }
                }
            }
        }

        /// <summary>
        /// Inserts a supplier without naming an Id column, so SQLite assigns the key, and that key
        /// is not read back. The return value is the constant 1 whenever ExecuteNonQuery completes
        /// without throwing, not a row count.
        /// </summary>
        public int Add(E_Proveedor item)
        {
            string sql = "";
            using (SQLiteConnection scn = D_GeneralBD.CreateConnectionLite())
            {
                scn.Open();
                using (SQLiteCommand cmd = new SQLiteCommand())
                {
                    cmd.Connection = scn;
                    // The nine names in the VALUES list pair with the AddWithValue calls below by
                    // name, not by position. @Domicilio is what fills the Direccion column.
                    sql = @"INSERT INTO Proveedores (Nombre,Cuit,Direccion,NombreComercial,Observaciones,RazonSocial,Telefono,Email,CondicionIva)
                        VALUES (@Nombre,@Cuit,@Domicilio,@NombreComercial,@Observaciones,@RazonSocial,@Telefono,@Email,@CondicionIva)";

                    cmd.CommandText = sql;


                    cmd.Parameters.AddWithValue("@Nombre", item.Nombre);
                    cmd.Parameters.AddWithValue("@Cuit", item.Cuit);
                    cmd.Parameters.AddWithValue("@Domicilio", item.Domicilio);
                    cmd.Parameters.AddWithValue("@NombreComercial", item.NombreComercial);
                    cmd.Parameters.AddWithValue("@Observaciones", item.Observaciones);
                    cmd.Parameters.AddWithValue("@RazonSocial", item.RazonSocial);
                    cmd.Parameters.AddWithValue("@Telefono", item.Telefono);
                    cmd.Parameters.AddWithValue("@Email", item.Email);
                    cmd.Parameters.AddWithValue("@CondicionIva", item.CondicionIva);
                    cmd.ExecuteNonQuery();
                    return 1;
                }
            }
        }

        /// <summary>
        /// Overwrites every data column of the row whose id equals item.Id with the entity's
        /// current values, so a property left unset on item is written as it stands. When no row
        /// matches, nothing changes and no error is raised, because the affected-row count is
        /// discarded.
        /// </summary>
        public void Update(E_Proveedor item)
        {
            string sql = "";
            using (SQLiteConnection scn = D_GeneralBD.CreateConnectionLite())
            {
                scn.Open();
                using (SQLiteCommand cmd = new SQLiteCommand())
                {
                    cmd.Connection = scn;
                    sql = @"Update Proveedores 
                    set Nombre=@Nombre,
                    Cuit=@Cuit,
                    Direccion=@Domicilio,
                    NombreComercial=@NombreComercial,
                    Observaciones=@Observaciones,
                    RazonSocial=@RazonSocial,
                    CondicionIva=@CondicionIva,
                    Telefono=@Telefono,
                    Email=@Email
                    where id=@Id";

                    cmd.CommandText = sql;

                    cmd.Parameters.AddWithValue("@Nombre", item.Nombre);
                    // Parameters are bound by name, so @Id being added second has no effect on
                    // which placeholder it fills.
                    cmd.Parameters.AddWithValue("@Id", item.Id);
                    cmd.Parameters.AddWithValue("@Cuit", item.Cuit);
                    cmd.Parameters.AddWithValue("@Domicilio", item.Domicilio);
                    cmd.Parameters.AddWithValue("@NombreComercial", item.NombreComercial);
                    cmd.Parameters.AddWithValue("@Observaciones", item.Observaciones);
                    cmd.Parameters.AddWithValue("@RazonSocial", item.RazonSocial);
                    cmd.Parameters.AddWithValue("@Telefono", item.Telefono);
                    cmd.Parameters.AddWithValue("@Email", item.Email);
                    cmd.Parameters.AddWithValue("@CondicionIva", item.CondicionIva);
                    cmd.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Removes the row with the given id; an id with no row deletes nothing and raises no
        /// error. The statement runs through ExecuteScalar, and its result is discarded.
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
                    sql = @"delete from Proveedores                   
                    where id=@Id";

                    cmd.CommandText = sql;

                    cmd.Parameters.AddWithValue("@Id", id);
                    cmd.ExecuteScalar();
                }
            }
        }

    }
}
