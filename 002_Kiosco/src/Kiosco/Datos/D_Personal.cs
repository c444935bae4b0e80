/*
 * Reads, inserts, updates and deletes staff records in the Personal table of the SQLite database.
 * Each method opens its own connection through D_GeneralBD.CreateConnectionLite and passes values
 * as command parameters. The read methods map each row onto an E_Personal and collect them in an
 * E_Personales. The column Direccion is exposed through the Domicilio property in both directions.
 */
using System;
using System.Linq;
using System.Data.SQLite;
using System.Data;


namespace Kiosco.Datos
{
    public class D_Personal
    {
        D_GeneralBD.TipoProveedorDatos mOperacion = D_GeneralBD.TipoProveedorDatos.Lite;
        /// <summary>
        /// Obtiene el primer registro de la tabla Personal
        /// </summary>
        /// <returns>Devuelve un objeto de la clase <c>E_Personales</c></returns>
        public E_Personales GetFirst()
        {
            // A new connection is opened per call. The using blocks dispose the reader, command
            // and connection even when a conversion throws.
            using (SQLiteConnection cn = D_GeneralBD.CreateConnectionLite())
            {
                cn.Open();
                using (SQLiteCommand cmd = new SQLiteCommand())
                {
                    cmd.Connection = cn;
                    // Because of limit 1, the result holds one person, or none when the table is
                    // empty.
                    cmd.CommandText = "SELECT  * FROM Personal limit 1";
                    E_Personales lista = new E_Personales();
                    using (SQLiteDataReader rd = cmd.ExecuteReader())
                    {
                        while (rd.Read())
                        {
                            E_Personal item = new E_Personal();
                            // NULL text columns come back as empty strings. A NULL in Id,
                            // CondicionIva, Activo, EspecialidadId or TipoEmpleadoId makes its
                            // Convert call throw, and no collection is returned.
                            item.Nombre = Convert.ToString(rd["Nombre"]);
                            item.Id = Convert.ToInt32(rd["Id"]);
                            item.Cuit = Convert.ToString(rd["Cuit"]);
                            // The column is named Direccion, but its value goes into the Domicilio
                            // property.
                            item.Domicilio = Convert.ToString(rd["Direccion"]);
                            item.Email = Convert.ToString(rd["Email"]);
                            item.NombreComercial = Convert.ToString(rd["NombreComercial"]);
                            item.Observaciones = Convert.ToString(rd["Observaciones"]);
                            item.RazonSocial = Convert.ToString(rd["RazonSocial"]);
                            item.Telefono = Convert.ToString(rd["Telefono"]);
                            item.CondicionIva = Convert.ToInt32(rd["CondicionIva"]);
                            item.Activo = Convert.ToBoolean(rd["Activo"]);
                            item.DatosBancarios = Convert.ToString(rd["DatosBancarios"]);
                            item.Matricula = Convert.ToString(rd["Matricula"]);
                            item.EspecialidadId = Convert.ToInt32(rd["EspecialidadId"]);
                            item.TipoEmpleadoId = Convert.ToInt32(rd["TipoEmpleadoId"]);

                            lista.Add(item);
                        }

                        return lista;
                    }
                }
            }
        }

        /// <summary>
        /// Returns a collection holding the rows whose ID matches id; it is empty when there is no
        /// such row.
        /// </summary>
        public E_Personales GetOne(decimal id)
        {
            using (SQLiteConnection cn = D_GeneralBD.CreateConnectionLite())
            {
                cn.Open();
                using (SQLiteCommand cmd = new SQLiteCommand())
                {
                    cmd.Connection = cn;
                    cmd.CommandText = "SELECT * FROM Personal where ID=@id";
                    cmd.Parameters.Add("@id", DbType.Int32).Value = id;
                    cmd.Parameters.AddWithValue("@Id", id);
                    E_Personales lista = new E_Personales();
                    using (SQLiteDataReader rd = cmd.ExecuteReader())
                    {
                        while (rd.Read())
                        {
                            E_Personal item = new E_Personal();
                            // Unlike GetFirst, this method does not read NombreComercial,
                            // RazonSocial or DatosBancarios, so those properties keep the values a
                            // new E_Personal starts with.
                            item.Nombre = Convert.ToString(rd["Nombre"]);
                            item.Id = Convert.ToInt32(rd["Id"]);
                            item.Cuit = Convert.ToString(rd["Cuit"]);
                            item.Domicilio = Convert.ToString(rd["direccion"]);
                            item.Email = Convert.ToString(rd["Email"]);

                            item.Observaciones = Convert.ToString(rd["Observaciones"]);

                            item.Telefono = Convert.ToString(rd["Telefono"]);

                            item.CondicionIva = Convert.ToInt32(rd["CondicionIva"]);
                            item.Matricula = Convert.ToString(rd["Matricula"]);
                            item.EspecialidadId = Convert.ToInt32(rd["EspecialidadId"]);
                            item.TipoEmpleadoId = Convert.ToInt32(rd["TipoEmpleadoId"]);
                            item.Activo = Convert.ToBoolean(rd["Activo"]);
                            lista.Add(item);
                        }

                        return lista;
                    }
                }
            }
        }

        /// <summary>
        /// Inserta un nuevo registro en la tabla Personal del objeto E_Personal pasado por parámetro.
        /// </summary>
        /// <param name="item">Objeto de la clase E_Personal</param>
        public int Add(E_Personal item)
        {
            string strSql = "";
            using (SQLiteConnection cn = D_GeneralBD.CreateConnectionLite())
            {
                cn.Open();
                using (SQLiteCommand cmd = new SQLiteCommand())
                {
                    cmd.Connection = cn;

                    // NombreComercial, RazonSocial and DatosBancarios are not in the column list,
                    // so a new row gets the table's default for them, and Id is not written.
                    // Domicilio fills the Direccion column.
                    strSql = @"INSERT INTO Personal (Nombre,Cuit,Direccion,Observaciones,Telefono,Email,CondicionIva,Matricula,EspecialidadId,TipoEmpleadoId,Activo)
                        VALUES (@Nombre,@Cuit,@Domicilio,@Observaciones,@Telefono,@Email,@CondicionIva,@Matricula,@EspecialidadId,@TipoEmpleadoId,@Activo)";

                    cmd.CommandText = strSql;
                    cmd.Parameters.AddWithValue("@Nombre", item.Nombre);
                    cmd.Parameters.AddWithValue("@Cuit", item.Cuit);
                    cmd.Parameters.AddWithValue("@Domicilio", item.Domicilio);
                    cmd.Parameters.AddWithValue("@NombreComercial", item.NombreComercial);
                    cmd.Parameters.AddWithValue("@Observaciones", item.Observaciones);
                    cmd.Parameters.AddWithValue("@RazonSocial", item.RazonSocial);
                    cmd.Parameters.AddWithValue("@Telefono", item.Telefono);
                    cmd.Parameters.AddWithValue("@Email", item.Email);
                    cmd.Parameters.AddWithValue("@CondicionIva", item.CondicionIva);
                    cmd.Parameters.AddWithValue("@DatosBancarios", item.DatosBancarios);
                    cmd.Parameters.AddWithValue("@Matricula", item.Matricula);
                    cmd.Parameters.AddWithValue("@EspecialidadId", item.EspecialidadId);
                    cmd.Parameters.AddWithValue("@TipoEmpleadoId", item.TipoEmpleadoId);
                    cmd.Parameters.AddWithValue("@Activo", item.Activo);
                    cmd.ExecuteNonQuery();

                    // Reaching this line means ExecuteNonQuery finished. When the insert fails,
                    // its exception propagates and nothing is returned.
                    return 1;
                }
            }
        }

        /// <summary>
        /// Modifica el registro en la tabla Personal del objeto E_Personal pasado por parámetro.
        /// </summary>
        /// <param name="item">Objeto de la clase E_Personal</param>
        public void Update(E_Personal item)
        {
            string strSql = "";
            using (SQLiteConnection cn = D_GeneralBD.CreateConnectionLite())
            {
                cn.Open();
                using (SQLiteCommand cmd = new SQLiteCommand())
                {
                    cmd.Connection = cn;

                    // Rewrites the listed columns of the row with the given id. NombreComercial,
                    // RazonSocial and DatosBancarios keep their stored values, and an id that
                    // matches no row changes nothing.
                    strSql = @"Update Personal
                    set Nombre=@Nombre,
                    Cuit=@Cuit,
                    Direccion=@Domicilio,
                   
                    Observaciones=@Observaciones,
                
                    CondicionIva=@CondicionIva,
                   
                    Matricula=@Matricula,
                    EspecialidadId=@EspecialidadId,
                    TipoEmpleadoId=@TipoEmpleadoId,
                    Activo=@Activo,
                    Telefono=@Telefono,
                    Email=@Email
                    where id=@Id";

                    cmd.CommandText = strSql;
                    cmd.Parameters.AddWithValue("@Nombre", item.Nombre);
                    cmd.Parameters.AddWithValue("@Id", item.Id);
                    cmd.Parameters.AddWithValue("@Cuit", item.Cuit);
                    cmd.Parameters.AddWithValue("@Domicilio", item.Domicilio);

                    cmd.Parameters.AddWithValue("@Observaciones", item.Observaciones);

                    cmd.Parameters.AddWithValue("@Telefono", item.Telefono);
                    cmd.Parameters.AddWithValue("@Email", item.Email);
                    cmd.Parameters.AddWithValue("@CondicionIva", item.CondicionIva);
                    cmd.Parameters.AddWithValue("@Matricula", item.Matricula);
                    cmd.Parameters.AddWithValue("@EspecialidadId", item.EspecialidadId);
                    cmd.Parameters.AddWithValue("@TipoEmpleadoId", item.TipoEmpleadoId);
                    cmd.Parameters.AddWithValue("@Activo", item.Activo);
                    cmd.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Elimina el registro de la tabla Personal con el Id pasado por parámetro.
        /// </summary>
        /// <param name="id">Id del registro a eliminar</param>
        public void Delete(int id)
        {
            string strSql;
            using (SQLiteConnection cn = D_GeneralBD.CreateConnectionLite())
            {
                cn.Open();
                using (SQLiteCommand cmd = new SQLiteCommand())
                {
                    cmd.Connection = cn;
                    strSql = @"delete from Personal                   
                    where id=@Id";

                    cmd.CommandText = strSql;
                    cmd.Parameters.AddWithValue("@Id", id);
                    // The value returned by ExecuteScalar is discarded. An id that matches no row
                    // deletes nothing and raises no error.
                    cmd.ExecuteScalar();
                }
            }
        }

    }

}
