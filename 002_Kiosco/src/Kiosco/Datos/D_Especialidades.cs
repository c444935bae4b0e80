/*
 * Reads and writes the Especialidades table in a SQLite database, where each row's Id and Nombre
 * map to an E_Especialidad. Every method opens its own connection from
 * D_GeneralBD.CreateConnectionLite, runs one parameterized statement, and disposes the reader,
 * command and connection before returning, so calls share no state and can come in any order.
 * Reads return an E_Especialidades list that is empty when nothing matches, and the writes touch
 * only the Nombre column.
 */
using System;
using System.Linq;
using System.Data;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Data.SQLite;

namespace Kiosco.Datos
{
    public class D_Especialidades
    {
        private D_GeneralBD.TipoProveedorDatos mOperacion = D_GeneralBD.TipoProveedorDatos.SQL;

        /// <summary>
        /// Builds one E_Especialidad per row from the Nombre and Id columns; a NULL Nombre becomes
        /// an empty string through Convert.ToString, while a NULL Id makes Convert.ToInt32 throw.
        /// </summary>
        public E_Especialidades GetAll()
        {
            using (SQLiteConnection conn = D_GeneralBD.CreateConnectionLite())
            {
                conn.Open();
                using (SQLiteCommand cmd = new SQLiteCommand())
                {
                    cmd.Connection = conn;
                    cmd.CommandText = "SELECT * FROM Especialidades";

                    E_Especialidades objLista = new E_Especialidades();
                    //que datareader usa ej dataReader generales
                    using (SQLiteDataReader reader = cmd.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            E_Especialidad newItem = new E_Especialidad();
                            newItem.Nombre = Convert.ToString(reader["Nombre"]);
                            newItem.Id = Convert.ToInt32(reader["Id"]);
                            //Si le agregamos new travajamos en instancia
                            objLista.Add(newItem);
                        }
                        // Returning inside the using blocks still disposes the reader, the command
                        // and the connection before the caller gets the list.
                        return objLista;
                    }
                }
            }
        }

        //Es como si retornara una lista de 1 sola por eso tenemos que volver a enviar una lista y no un objeto solo de unica instancia
        public E_Especialidades GetFirst()
        {
            using (SQLiteConnection conn = D_GeneralBD.CreateConnectionLite())
            {
                conn.Open();
                using (SQLiteCommand cmd = new SQLiteCommand())
                {
                    cmd.Connection = conn;
                    // LIMIT 1 with no ORDER BY lets SQLite pick the row, so the list holds at most
                    // one item, with no defined choice when several rows exist.
                    cmd.CommandText = "SELECT * FROM Especialidades limit 1";

                    E_Especialidades objLista = new E_Especialidades();
                    //que datareader usa ej dataReader generales
                    using (SQLiteDataReader reader = cmd.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            E_Especialidad newItem = new E_Especialidad();
                            newItem.Nombre = Convert.ToString(reader["Nombre"]);
                            newItem.Id = Convert.ToInt32(reader["Id"]);

                            //Si le agregamos new travajamos en instancia
                            objLista.Add(newItem);
                        }
                        return objLista;
                    }
                }
            }
        }

        //Ej de traer datos basado de un campo en especial
        public E_Especialidades GetOne(decimal id)
        {
            using (SQLiteConnection conn = D_GeneralBD.CreateConnectionLite())
            {
                conn.Open();
                using (SQLiteCommand cmd = new SQLiteCommand())
                {
                    cmd.Connection = conn;
                    cmd.CommandText = "SELECT * FROM Especialidades where ID=@id";
                    // The decimal id is bound as an Int32 parameter; an id with no row yields an
                    // empty list rather than null.
                    cmd.Parameters.Add("@id", DbType.Int32).Value = id;

                    E_Especialidades objLista = new E_Especialidades();
                    //que datareader usa ej dataReader generales
                    using (SQLiteDataReader reader = cmd.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            E_Especialidad newItem = new E_Especialidad();
                            newItem.Nombre = Convert.ToString(reader["Nombre"]);
                            newItem.Id = Convert.ToInt32(reader["Id"]);

                            //Si le agregamos new travajamos en instancia
                            objLista.Add(newItem);
                        }
                        return objLista;
                    }
                }
            }
        }


        /// <summary>
        /// Inserts only Nombre and leaves Id to the database; it returns the constant 1 instead of
        /// the new Id.
        /// </summary>
        public int Add(E_Especialidad item)
        {
            string vMiSql = "";
            using (SQLiteConnection conn = D_GeneralBD.CreateConnectionLite())
            {
                conn.Open();
                using (SQLiteCommand cmd = new SQLiteCommand())
                {
                    cmd.Connection = conn;
                    vMiSql = @"INSERT INTO Especialidades (Nombre)
                        VALUES (@Nombre)";

                    cmd.CommandText = vMiSql;

                    cmd.Parameters.AddWithValue("@Nombre", item.Nombre);
                    cmd.ExecuteNonQuery();
                    return 1;
                }
            }
        }

        /// <summary>
        /// Changes Nombre of the row whose id equals item.Id; an unknown Id updates nothing and
        /// raises no error.
        /// </summary>
        public void Update(E_Especialidad item)
        {
            string vMiSql = "";
            using (SQLiteConnection conn = D_GeneralBD.CreateConnectionLite())
            {
                conn.Open();
                using (SQLiteCommand cmd = new SQLiteCommand())
                {
                    cmd.Connection = conn;
                    vMiSql = @"Update Especialidades                    
                    set Nombre=@Nombre where id=@Id";

                    cmd.CommandText = vMiSql;

                    cmd.Parameters.AddWithValue("@Nombre", item.Nombre);
                    cmd.Parameters.AddWithValue("@Id", item.Id);
                    cmd.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Deletes by id through ExecuteScalar, whose result is ignored, so deleting a missing id
        /// does nothing and reports nothing.
        /// </summary>
        public void Delete(int id)
        {
            string vMiSql;
            using (SQLiteConnection conn = D_GeneralBD.CreateConnectionLite())
            {
                conn.Open();
                using (SQLiteCommand cmd = new SQLiteCommand())
                {
                    cmd.Connection = conn;
                    vMiSql = @"delete from Especialidades                   
                    where id=@Id";

                    cmd.CommandText = vMiSql;
                    cmd.Parameters.AddWithValue("@Id", id);
                    cmd.ExecuteScalar();
                }
            }
        }

    }
}
