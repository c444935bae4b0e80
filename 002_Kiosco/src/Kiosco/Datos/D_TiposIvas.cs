/*
 * Reads and writes rows of the TiposIvas table in SQLite. Each method takes a connection from
 * D_GeneralBD.CreateConnectionLite, opens it, runs one command and disposes both when its using
 * blocks end, so calls share no connection or transaction and can come in any order. Reads build
 * an E_TipoIvas list row by row, and writes bind their values as parameters.
 */
using System;
using System.Linq;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;


using System.Xml.XPath;
using System.Data.SQLite;

namespace Kiosco.Datos
{
    public class D_TiposIvas
    {
        private D_GeneralBD.TipoProveedorDatos mOperacion = D_GeneralBD.TipoProveedorDatos.SQL;

        public E_TipoIvas GetFirst()
        {
            using (var con = D_GeneralBD.CreateConnectionLite())
            {
                con.Open();
                using (var cmd = new SQLiteCommand())
                {
                    cmd.Connection = con;
                    // LIMIT 1 with no ORDER BY leaves the choice of row to the database; an empty
                    // table yields an empty list, not null.
                    cmd.CommandText = "SELECT * FROM TiposIvas limit 1";
                    E_TipoIvas lst = new E_TipoIvas();
                    using (SQLiteDataReader r = cmd.ExecuteReader())
                    {
                        while (r.Read())
                        {
                            E_TipoIva item = new E_TipoIva();
                            item.Nombre = Convert.ToDouble(r["Nombre"]);
                            item.Id = Convert.ToInt32(r["Id"]);
                            lst.Add(item);
                        }
                        return lst;
                    }
                }
            }
        }

        public E_TipoIvas GetOne(decimal id)
        {
            using (var con = D_GeneralBD.CreateConnectionLite())
            {
                con.Open();
                using (var cmd = new SQLiteCommand())
                {
                    cmd.Connection = con;
                    cmd.CommandText = "SELECT * FROM TiposIvas where ID=@id";
                    // The id is bound as an Int32 parameter, so passing 5 matches the row with id
                    // 5; the list stays empty if no row has that id.
                    cmd.Parameters.Add("@id", System.Data.DbType.Int32).Value = id;
                    E_TipoIvas lst = new E_TipoIvas();
                    using (SQLiteDataReader r = cmd.ExecuteReader())
                    {
                        while (r.Read())
                        {
                            E_TipoIva item = new E_TipoIva();
                            item.Nombre = Convert.ToDouble(r["Nombre"]);
                            item.Id = Convert.ToInt32(r["Id"]);

                            lst.Add(item);
                        }
                        return lst;
                    }
                }
            }
        }

        public int Add(E_TipoIva item)
        {


            string sql = "";
            using (var con = D_GeneralBD.CreateConnectionLite())
            {
                con.Open();
                using (var cmd = new SQLiteCommand())
                {
                    cmd.Connection = con;
                    sql = @"INSERT INTO TiposIvas (Nombre)
                        VALUES (@Nombre)";
                    cmd.CommandText = sql;
                    cmd.Parameters.AddWithValue("@Nombre", item.Nombre);
                    cmd.ExecuteNonQuery();
                    // Returns 1 once the insert has run; a failed insert throws from
                    // ExecuteNonQuery instead, so the caller never sees another value, and the new
                    // row's id is not read back.
                    return 1;

                }
            }
        }
        public void Update(E_TipoIva item)
        {


            string sql = "";
            using (var con = D_GeneralBD.CreateConnectionLite())
            {
                con.Open();
                using (var cmd = new SQLiteCommand())
                {
                    cmd.Connection = con;
                    sql = @"Update TiposIvas                    
                    set Nombre=@Nombre where id=@Id";
                    cmd.CommandText = sql;
                    cmd.Parameters.AddWithValue("@Nombre", item.Nombre);



                    // Only the row whose id equals item.Id changes; an id with no row updates
                    // nothing and raises no error.
                    cmd.Parameters.AddWithValue("@Id", item.Id);

                    cmd.ExecuteNonQuery();

                }
            }
        }
        public void Delete(int id)
        {
            string sql;
            using (var con = D_GeneralBD.CreateConnectionLite())
            {
                con.Open();
                using (var cmd = new SQLiteCommand())
                {
                    cmd.Connection = con;
                    sql = @"delete from TiposIvas                   
                    where id=@Id";
                    cmd.CommandText = sql;
                    cmd.Parameters.AddWithValue("@Id", id);

                    // The delete runs through ExecuteScalar and its result is discarded; an id
                    // that matches no row deletes nothing.
                    cmd.ExecuteScalar();

                }
            }
        }
    }
}
