/*
 * Reads and writes access and menu entries. Each method opens its own connection from D_GeneralBD,
 * runs one stored procedure or SQL text, and then disposes the reader, command and connection in
 * nested finally blocks, innermost first. The read methods copy each row into an E_Acceso,
 * converting every column with Convert.ToString, and gather the results into an E_Accesos. SQL
 * Server commands are used everywhere except GetAllOleDB, which reads the same columns through OLE
 * DB. The class holds no fields, so its methods can be called in any order on one instance.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.OleDb;

namespace Kiosco.Datos
{
    /// <summary>
    /// Holds no state; every method builds and tears down its own connection and command, so
    /// nothing carries over between calls.
    /// </summary>
    public class D_Accesos
    {

        /// <summary>
        /// Sends the id to the menu procedure, which returns the rows for that key.
        /// </summary>
        public E_Accesos GetByKey(decimal id)
        {
            // The connection is disposed in the outermost finally, which runs even when Open or
            // the query throws.
            var objConnection = D_GeneralBD.CreateConnection();
            try
            {
                objConnection.Open();

                var objCommand = new SqlCommand();
                try
                {
                    objCommand.Connection = objConnection;
                    objCommand.CommandType = CommandType.StoredProcedure;
                    objCommand.CommandText = "usp_ObtenerOpcionesMenu";
                    // AddWithValue types the parameter from the runtime value, so @Id is sent as a
                    // decimal.
                    objCommand.Parameters.AddWithValue("@Id", id);
                    var objEs = new E_Accesos();
                    // If the procedure returns no rows, the loop never runs and an empty E_Accesos
                    // comes back rather than null.
                    var dr = objCommand.ExecuteReader();

                    try
                    {
                        while (dr.Read())
                        {
                            var oAcceso = new E_Acceso();
                            // Convert.ToString turns a DBNull column into an empty string, so a
                            // null column never yields a null property. A column name missing from
                            // the result set makes the reader's indexer throw
                            // IndexOutOfRangeException.
                            oAcceso.Auditoria = Convert.ToString(dr["Auditoria"]);
                            oAcceso.Id = Convert.ToString(dr["Id"]);
                            oAcceso.Interactivo = Convert.ToString(dr["Interactivo"]);
                            oAcceso.Nombre = Convert.ToString(dr["Nombre"]);
                            oAcceso.NombreReal = Convert.ToString(dr["NombreReal"]);
                            oAcceso.Orden = Convert.ToString(dr["Orden"]);
                            oAcceso.SucursalNumero = Convert.ToString(dr["SucursalNumero"]);
                            oAcceso.Terminales = Convert.ToString(dr["Terminales"]);
                            oAcceso.Url = Convert.ToString(dr["Url"]);
                            objEs.Add(oAcceso);
                        }
                        // Returning inside the try still runs the finally blocks below. They
                        // dispose the reader, then the command, then the connection before the
                        // caller receives the collection.
                        return objEs;
                    }
                    finally
                    {
                        if (dr != null) dr.Dispose();
                    }
                }
                finally
                {
                    // Disposing the command leaves the connection alone; the connection is
                    // released only by the outer finally.
                    if (objCommand != null) objCommand.Dispose();
                }
            }
            finally
            {
                if (objConnection != null) objConnection.Dispose();
            }
        }
        public E_Accesos GetAll()
        {
            var objConnection = D_GeneralBD.CreateConnection();
            try
            {
                objConnection.Open();

                var objCommand = new SqlCommand();
                try
                {
                    objCommand.Connection = objConnection;
                    objCommand.CommandType = CommandType.StoredProcedure;
                    objCommand.CommandText = "usp_ObtenerOpcionesMenu";
                    var objEs = new E_Accesos();
                    var dr = objCommand.ExecuteReader();

                    try
                    {
                        while (dr.Read())
                        {
                            var oAcceso = new E_Acceso();
                            oAcceso.Auditoria = Convert.ToString(dr["Auditoria"]);
                            oAcceso.Id = Convert.ToString(dr["Id"]);
                            oAcceso.Interactivo = Convert.ToString(dr["Interactivo"]);
                            oAcceso.Nombre = Convert.ToString(dr["Nombre"]);
                            oAcceso.NombreReal = Convert.ToString(dr["NombreReal"]);
                            oAcceso.Orden = Convert.ToString(dr["Orden"]);
                            oAcceso.SucursalNumero = Convert.ToString(dr["SucursalNumero"]);
                            oAcceso.Terminales = Convert.ToString(dr["Terminales"]);
                            oAcceso.Url = Convert.ToString(dr["Url"]);
                            objEs.Add(oAcceso);
                        }
                        return objEs;
                    }
                    finally
                    {
                        if (dr != null) dr.Dispose();
                    }
                }
                finally
                {
                    if (objCommand != null) objCommand.Dispose();
                }
            }
            finally
            {
                if (objConnection != null) objConnection.Dispose();
            }
        }
        /// <summary>
        /// Runs usp_UsuarioAdd with only the name and returns the first column of the first result
        /// row.
        /// </summary>
        public int Add(E_Acceso objAcceso)
        {
            var objConnection = D_GeneralBD.CreateConnection();

            try
            {
                objConnection.Open();



                var objCommand = new SqlCommand();
                try
                {
                    objCommand.Connection = objConnection;
                    objCommand.CommandType = CommandType.StoredProcedure;
                    objCommand.CommandText = "usp_UsuarioAdd";
                    objCommand.Parameters.AddWithValue("@Nombre", objAcceso.Nombre);


                    // The cast unboxes the scalar, so it succeeds only when that value is an int.
                    // A null result, as with no rows, or another numeric type makes the cast
                    // throw.
                    return (int)objCommand.ExecuteScalar();
                }
                finally
                {
                    if (objCommand != null) objCommand.Dispose();
                }
            }
            finally
            {
                if (objConnection != null) objConnection.Dispose();
            }
        }

        /// <summary>
        /// Sends Id and Nombre to usp_UsuarioUpdate. The affected-row count is not read, so an Id
        /// that matches no row produces no error here.
        /// </summary>
        public void Update(E_Acceso objAcceso)
        {
            var objConnection = D_GeneralBD.CreateConnection();

            try
            {
                objConnection.Open();



                var objCommand = new SqlCommand();
                try
                {
                    objCommand.Connection = objConnection;
                    objCommand.CommandType = CommandType.StoredProcedure;
                    objCommand.CommandText = "usp_UsuarioUpdate";
                    // Id is held as a string, so AddWithValue sends it as a text parameter, not a
                    // number.
                    objCommand.Parameters.AddWithValue("@Id", objAcceso.Id);
                    objCommand.Parameters.AddWithValue("@Nombre", objAcceso.Nombre);

                    objCommand.ExecuteNonQuery();
                }
                finally
                {
                    if (objCommand != null) objCommand.Dispose();
                }
            }
            finally
            {
                if (objConnection != null) objConnection.Dispose();
            }
        }

        /// <summary>
        /// Runs usp_UsuarioDelete for the given id. The value ExecuteScalar returns is discarded,
        /// so the caller learns nothing about whether a row was removed.
        /// </summary>
        public void Delete(int id)
        {
            var objConnection = D_GeneralBD.CreateConnection();

            try
            {
                objConnection.Open();
                var objCommand = new SqlCommand();
                try
                {
                    objCommand.Connection = objConnection;
                    objCommand.CommandType = CommandType.StoredProcedure;
                    objCommand.CommandText = "usp_UsuarioDelete";
                    // The int argument makes AddWithValue type @Id as an integer.
                    objCommand.Parameters.AddWithValue("@Id", id);


                    objCommand.ExecuteScalar();
                }
                finally
                {
                    if (objCommand != null) objCommand.Dispose();
                }
            }
            finally
            {
                if (objConnection != null) objConnection.Dispose();
            }
        }
        /// <summary>
        /// Maps rows exactly as GetAll does, but reads every column of the accesos table through
        /// the connection from CreateConnectionMdb and an OleDbCommand.
        /// </summary>
        public E_Accesos GetAllOleDB()
        {
            var objConnection = D_GeneralBD.CreateConnectionMdb();
            try
            {
                objConnection.Open();

                var objCommand = new OleDbCommand();
                try
                {
                    objCommand.Connection = objConnection;
                    // No CommandType is set, so the default, CommandType.Text, runs this string as
                    // plain SQL.
                    objCommand.CommandText = "SELECT * FROM accesos";
                    var objEs = new E_Accesos();
                    var dr = objCommand.ExecuteReader();

                    try
                    {
                        while (dr.Read())
                        {
                            var oAcceso = new E_Acceso();
                            oAcceso.Auditoria = Convert.ToString(dr["Auditoria"]);
                            oAcceso.Id = Convert.ToString(dr["Id"]);
                            oAcceso.Interactivo = Convert.ToString(dr["Interactivo"]);
                            oAcceso.Nombre = Convert.ToString(dr["Nombre"]);
                            oAcceso.NombreReal = Convert.ToString(dr["NombreReal"]);
                            oAcceso.Orden = Convert.ToString(dr["Orden"]);
                            oAcceso.SucursalNumero = Convert.ToString(dr["SucursalNumero"]);
                            oAcceso.Terminales = Convert.ToString(dr["Terminales"]);
                            oAcceso.Url = Convert.ToString(dr["Url"]);
                            objEs.Add(oAcceso);
                        }
                        return objEs;
                    }
                    finally
                    {
                        if (dr != null) dr.Dispose();
                    }
                }
                finally
                {
                    if (objCommand != null) objCommand.Dispose();
                }
            }
            finally
            {
                if (objConnection != null) objConnection.Dispose();
            }
        }

        /// <summary>
        /// Returns at most one entry, because TOP 1 caps the result, and an empty collection when
        /// the table has no rows. Without an ORDER BY, the server decides which row comes back.
        /// Only Nombre and Id are copied; the other properties keep their defaults.
        /// </summary>
        public E_Accesos GetFirst()
        {
            var objConnection = D_GeneralBD.CreateConnection();
            try
            {
                objConnection.Open();

                var objCommand = new SqlCommand();
                try
                {
                    objCommand.Connection = objConnection;
                    // No CommandType is set, so the default CommandType.Text applies.
                    objCommand.CommandText = "SELECT TOP 1 * FROM Accesos";
                    var objEs = new E_Accesos();
                    var dr = objCommand.ExecuteReader();

                    try
                    {
                        while (dr.Read())
                        {
                            var oAcceso = new E_Acceso();
                            oAcceso.Nombre = Convert.ToString(dr["Nombre"]);
                            oAcceso.Id = Convert.ToString(dr["Id"]);
                            objEs.Add(oAcceso);
                        }
                        return objEs;
                    }
                    finally
                    {
                        if (dr != null) dr.Dispose();
                    }
                }
                finally
                {
                    if (objCommand != null) objCommand.Dispose();
                }
            }
            finally
            {
                if (objConnection != null) objConnection.Dispose();
            }
        }

        /// <summary>
        /// Filters Accesos by ID through a parameter instead of pasting the value into the SQL
        /// text. The collection is empty when nothing matches and holds one entry per matching row,
        /// each with only Nombre and Id filled.
        /// </summary>
        public E_Accesos GetOne(decimal id)
        {
            var objConnection = D_GeneralBD.CreateConnection();
            try
            {
                objConnection.Open();

                var objCommand = new SqlCommand();
                try
                {
                    objCommand.Connection = objConnection;
                    // The query text contains no other values, so @id is the only input the server
                    // receives.
                    objCommand.CommandText = "SELECT * FROM Accesos where ID=@id";
                    objCommand.Parameters.Add("@id", DbType.Int32).Value = id;
                    var objEs = new E_Accesos();
                    var dr = objCommand.ExecuteReader();

                    try
                    {
                        while (dr.Read())
                        {
                            var oAcceso = new E_Acceso();
                            oAcceso.Nombre = Convert.ToString(dr["Nombre"]);
                            oAcceso.Id = Convert.ToString(dr["Id"]);
                            objEs.Add(oAcceso);
                        }
                        return objEs;
                    }
                    finally
                    {
                        if (dr != null) dr.Dispose();
                    }
                }
                finally
                {
                    if (objCommand != null) objCommand.Dispose();
                }
            }
            finally
            {
                if (objConnection != null) objConnection.Dispose();
            }
        }
    }
}
