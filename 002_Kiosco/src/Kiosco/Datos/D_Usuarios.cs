/*
 * Stores and checks application users in the Usuarios table of the SQLite database.
 * VerificarAcceso matches a user name and password pair against stored rows and returns the row
 * id, while the other methods read, insert, update and delete rows. Every call opens and disposes
 * its own connection, so calls share no state and can come in any order. Reads map each row's
 * Nombre, Id, Usuario and password columns onto an E_Usuario, keeping Id as a string.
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
    public class D_Usuarios
    {
        private D_GeneralBD.TipoProveedorDatos mOperacion = D_GeneralBD.TipoProveedorDatos.Lite;

        public int VerificarAcceso(string usuario, string password)
        {
            // Stays 0 unless a row matches, so 0 is what the caller gets for a pair that is not
            // found.
            int vret = 0;
            try
            {
                using (var con = D_GeneralBD.CreateConnectionLite())
                {
                    con.Open();
                    using (var cmd = new SQLiteCommand())
                    {

                        cmd.Connection = con;

                        cmd.Parameters.Add("@id", System.Data.DbType.String).Value = usuario;
                        cmd.Parameters.Add("@password", System.Data.DbType.String).Value = password;
                        // Both values must equal the stored ones under the columns' comparison
                        // rules, and they are bound as parameters, not spliced into the query
                        // text.
                        cmd.CommandText = "SELECT id FROM usuarios where usuario=@id and password=@password";
                        using (SQLiteDataReader r = cmd.ExecuteReader())
                        {
                            if (r.HasRows)
                            {

                                while (r.Read())
                                {
                                    // If several rows match, each one overwrites vret and the last
                                    // row read wins. Convert.ToInt16 limits ids to the Int16
                                    // range, so an id of 40000 throws OverflowException instead of
                                    // being returned.
                                    vret = Convert.ToInt16(r.GetValue(0));
                                }
                                return vret;
                            }
                            // Reached when no row matches, returning the initial 0.
                            return vret;

                        }
                    }
                }
            }
            catch (Exception)
            {
                // A bare throw keeps the original stack trace, so a database error reaches the
                // caller unchanged rather than becoming a 0.
                throw;
            }
        }

        /// <summary>
        /// Reads every row of Usuarios and fills each E_Usuario as GetFirst does.
        /// </summary>
        public E_Usuarios GetAll()
        {
            using (var con = D_GeneralBD.CreateConnectionLite())
            {
                con.Open();
                using (var cmd = new SQLiteCommand())
                {
                    cmd.Connection = con;
                    cmd.CommandText = "SELECT * FROM Usuarios";
                    E_Usuarios lst = new E_Usuarios();
                    using (SQLiteDataReader r = cmd.ExecuteReader())
                    {
                        while (r.Read())
                        {
                            E_Usuario item = new E_Usuario();
                            item.Nombre = Convert.ToString(r["Nombre"]);
                            item.Id = Convert.ToString(r["Id"]);
                            item.Usuario = Convert.ToString(r["Usuario"]);
                            // The entity's Contraseña comes from the column named password; Add
                            // and Update write it back to that same column.
                            item.Contraseña = Convert.ToString(r["password"]);

                            lst.Add(item);
                        }
                        return lst;
                    }
                }
            }
        }

        public E_Usuarios GetFirst()
        {
            using (var con = D_GeneralBD.CreateConnectionLite())
            {
                con.Open();
                using (var cmd = new SQLiteCommand())
                {
                    cmd.Connection = con;
                    // With no ORDER BY, the database decides which row LIMIT 1 returns; an empty
                    // table gives an empty list.
                    cmd.CommandText = "SELECT  * FROM Usuarios limit 1";
                    E_Usuarios lst = new E_Usuarios();
                    using (SQLiteDataReader r = cmd.ExecuteReader())
                    {
                        while (r.Read())
                        {
                            E_Usuario item = new E_Usuario();
                            item.Nombre = Convert.ToString(r["Nombre"]);
                            item.Id = Convert.ToString(r["Id"]);
                            item.Usuario = Convert.ToString(r["Usuario"]);
                            item.Contraseña = Convert.ToString(r["password"]);


                            lst.Add(item);
                        }
                        return lst;
                    }
                }
            }
        }

        public E_Usuarios GetOne(decimal id)
        {
            using (var con = D_GeneralBD.CreateConnectionLite())
            {
                con.Open();
                using (var cmd = new SQLiteCommand())
                {
                    cmd.Connection = con;
                    cmd.CommandText = "SELECT * FROM Usuarios where ID=@id";
                    // The id is bound as Int32 while the entity keeps Id as text; the result is a
                    // list holding the matching row, or an empty list.
                    cmd.Parameters.Add("@id", System.Data.DbType.Int32).Value = id;
                    E_Usuarios lst = new E_Usuarios();
                    using (SQLiteDataReader r = cmd.ExecuteReader())
                    {
                        while (r.Read())
                        {
                            E_Usuario item = new E_Usuario();
                            item.Nombre = Convert.ToString(r["Nombre"]);
                            item.Id = Convert.ToString(r["Id"]);
                            item.Usuario = Convert.ToString(r["Usuario"]);
                            item.Contraseña = Convert.ToString(r["password"]);

                            lst.Add(item);
                        }
                        return lst;
                    }
                }
            }
        }

        public int Add(E_Usuario item)
        {


            string sql = "";
            using (var con = D_GeneralBD.CreateConnectionLite())
            {
                con.Open();
                using (var cmd = new SQLiteCommand())
                {
                    cmd.Connection = con;
                    sql = @"INSERT INTO Usuarios (Nombre,Usuario,password)
                        VALUES (@Nombre,@Usuario,@Contraseña)";
                    cmd.CommandText = sql;
                    cmd.Parameters.AddWithValue("@Nombre", item.Nombre);
                    cmd.Parameters.AddWithValue("@Usuario", item.Usuario);
                    // @Contraseña fills the password column. Id is not set by this insert and is
                    // not read back afterwards.
                    cmd.Parameters.AddWithValue("@Contraseña", item.Contraseña);
                    cmd.ExecuteNonQuery();
                    // Always 1 when the insert succeeds; any failure throws from ExecuteNonQuery
                    // instead.
                    return 1;

                }
            }


        }
        public void Update(E_Usuario item)
        {


            string sql = "";
            using (var con = D_GeneralBD.CreateConnectionLite())
            {
                con.Open();
                using (var cmd = new SQLiteCommand())
                {
                    cmd.Connection = con;
                    sql = @"Update Usuarios                    
                    set Nombre=@Nombre,
                    Usuario=@Usuario,
                    password=@Contraseña  
                    where id=@Id";
                    cmd.CommandText = sql;
                    cmd.Parameters.AddWithValue("@Nombre", item.Nombre);
                    cmd.Parameters.AddWithValue("@Usuario", item.Usuario);
                    cmd.Parameters.AddWithValue("@Contraseña", item.Contraseña);


                    // Selects the row to overwrite; an id that matches no row leaves the table
                    // unchanged and raises no error.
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
                    sql = @"delete from Usuarios                   
                    where id=@Id";
                    cmd.CommandText = sql;
                    cmd.Parameters.AddWithValue("@Id", id);

                    // Runs the delete through ExecuteScalar and ignores its result.
                    cmd.ExecuteScalar();

                }
            }

        }
    }
}
