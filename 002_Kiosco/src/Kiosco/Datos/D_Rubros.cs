/*
 * Reads and writes the Rubros table, whose rows are mapped to just an Id and a Nombre. Three
 * readers build E_Rubros collections, and Add, Update and Delete change one row at a time, the
 * last two matched by id. Like the other data classes, each method opens its own SQLite connection
 * through D_GeneralBD.CreateConnectionLite and disposes it before returning, so there is no shared
 * state and no required call order.
 */
using System;
using System.Data;
using System.Data.SQLite;
using System.Linq;


namespace Kiosco.Datos
{
    public class D_Rubros
    {
        private D_GeneralBD.TipoProveedorDatos mOperacion = D_GeneralBD.TipoProveedorDatos.SQL;

        /// <summary>
        /// Reads every row of Rubros and fills each E_Rubro as GetFirst does. No rows gives
        /// an empty collection.
        /// </summary>
        public E_Rubros GetAll()
        {
            using (SQLiteConnection scn = D_GeneralBD.CreateConnectionLite())
            {
                scn.Open();
                using (SQLiteCommand cmd = new SQLiteCommand())
                {
                    cmd.Connection = scn;
                    cmd.CommandText = "SELECT * FROM Rubros";
                    E_Rubros items = new E_Rubros();
                    using (var rd = cmd.ExecuteReader())
                    {
                        while (rd.Read())
                        {
                            E_Rubro item = new E_Rubro();
                            item.Nombre = Convert.ToString(rd["Nombre"]);
                            // Convert.ToInt32 throws on a NULL Id and stops the whole read, while
                            // Nombre goes through Convert.ToString instead.
                            item.Id = Convert.ToInt32(rd["Id"]);
                            items.Add(item);
                        }
                        return items;
                    }
                }
            }
        }

        /// <summary>
        /// Keeps at most one row through LIMIT 1, and SQLite picks which one because no ORDER BY is
        /// given. An empty table returns an empty collection rather than null.
        /// </summary>
        public E_Rubros GetFirst()
        {
            using (SQLiteConnection scn = D_GeneralBD.CreateConnectionLite())
            {
                scn.Open();
                using (SQLiteCommand cmd = new SQLiteCommand())
                {
                    cmd.Connection = scn;
                    cmd.CommandText = "SELECT * FROM Rubros limit 1";
                    E_Rubros items = new E_Rubros();
                    using (var rd = cmd.ExecuteReader())
                    {
                        while (rd.Read())
                        {
                            E_Rubro item = new E_Rubro();
                            item.Nombre = Convert.ToString(rd["Nombre"]);
                            item.Id = Convert.ToInt32(rd["Id"]);
                            items.Add(item);
                        }
                        return items;
                    }
                }
            }
        }

        public E_Rubros GetOne(decimal id)
        {
            using (SQLiteConnection scn = D_GeneralBD.CreateConnectionLite())
            {
                scn.Open();
                using (SQLiteCommand cmd = new SQLiteCommand())
                {
                    cmd.Connection = scn;
                    cmd.CommandText = "SELECT * FROM Rubros where ID=@id";
                    cmd.Parameters.Add("@id", DbType.Int32).Value = id;
                    E_Rubros items = new E_Rubros();
                    using (var rd = cmd.ExecuteReader())
                    {
                        while (rd.Read())
                        {
                            E_Rubro item = new E_Rubro();
                            item.Nombre = Convert.ToString(rd["Nombre"]);
                            item.Id = Convert.ToInt32(rd["Id"]);
                            items.Add(item);
                        }
                        return items;
                    }
                }
            }
        }

        /// <summary>
        /// Inserts only Nombre, so SQLite supplies the Id. The method returns the constant 1 once
        /// the insert runs, not the new key or a row count.
        /// </summary>
        public int Add(E_Rubro item)
        {
            string sql = "";
            using (SQLiteConnection scn = D_GeneralBD.CreateConnectionLite())
            {
                scn.Open();
                using (SQLiteCommand cmd = new SQLiteCommand())
                {
                    cmd.Connection = scn;
                    sql = @"INSERT INTO Rubros (Nombre)
                        VALUES (@Nombre)";

                    cmd.CommandText = sql;

                    cmd.Parameters.AddWithValue("@Nombre", item.Nombre);
                    cmd.ExecuteNonQuery();
                    return 1;
                }
            }
        }

        /// <summary>
        /// Changes Nombre on the row whose id equals item.Id and writes no other column. An
        /// unmatched Id changes nothing and raises no error.
        /// </summary>
        public void Update(E_Rubro item)
        {
            string sql = "";
            using (SQLiteConnection scn = D_GeneralBD.CreateConnectionLite())
            {
                scn.Open();
                using (SQLiteCommand cmd = new SQLiteCommand())
                {
                    cmd.Connection = scn;
                    sql = @"Update Rubros                    
                    set Nombre=@Nombre where id=@Id";

                    cmd.CommandText = sql;

                    cmd.Parameters.AddWithValue("@Nombre", item.Nombre);
                    cmd.Parameters.AddWithValue("@Id", item.Id);
                    cmd.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Deletes by id through ExecuteScalar, whose result is ignored; an id with no row deletes
        /// nothing.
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
                    sql = @"delete from Rubros                   
                    where id=@Id";

                    cmd.CommandText = sql;

                    cmd.Parameters.AddWithValue("@Id", id);
                    cmd.ExecuteScalar();
                }
            }
        }

    }
}
