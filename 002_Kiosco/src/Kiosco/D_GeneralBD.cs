using System;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Data.SQLite;
using System.Reflection;
using System.Xml;
using System.IO;

namespace Kiosco
{
    /// <summary>
    /// Static helpers that build database connections; each call returns a new, unopened connection
    /// that the caller must open and dispose.
    /// </summary>
    public class D_GeneralBD
    {
        /// <summary>
        /// Tipos de conexiones a base de datos
        /// </summary>
        public enum TipoProveedorDatos
        {
            /// <summary>
            /// Conexion a base de datos SQL
            /// </summary>
            SQL,
            /// <summary>
            /// Conexion a base de datos Access
            /// </summary>
            Access,

            /// <summary>
            /// Only this provider has a matching connection factory that the data classes in these
            /// files call.
            /// </summary>
            Lite,
        }
        /// <summary>
        /// Directorio de la aplicación
        /// </summary>
        static string Directorio = System.IO.Path.GetDirectoryName(new Uri(System.Reflection.Assembly.GetExecutingAssembly().GetName().CodeBase).LocalPath);
        /// <summary>
        /// Ruta  y nombre base de datos
        /// </summary>
        static string Path = System.IO.Path.Combine(Directorio, "saasBritevo.sqlite");
        /// <summary>
        /// String de conexión con la base de datos
        /// </summary>
        static string dbConnStr = "Data Source=" + Path + ";Version=3;New=True;Compress=True;";
        /// <summary>
        /// Crea una conexión a base de datos SQL Server
        /// </summary>
        /// <returns></returns>
        public static System.Data.SqlClient.SqlConnection CreateConnection()
        {
            // Receives the same SQLite-style connection string as the SQLite factories.
            SqlConnection conn = new SqlConnection(dbConnStr);
            return conn;
        }
        /// <summary>
        /// Crea una conexión a base de datos Access
        /// </summary>
        /// <returns></returns>
        public static System.Data.OleDb.OleDbConnection CreateConnectionMdb()
        {
            // Receives the same SQLite-style connection string as the SQLite factories.
            OleDbConnection conn = new OleDbConnection(dbConnStr);
            return conn;
        }
        /// <summary>
        /// Crea una conexión a base de datos SQLite
        /// </summary>
        /// <returns></returns>
        public static System.Data.SQLite.SQLiteConnection CreateConnectionLite()
        {
            // Opens the database next to the executable; "New=True" lets SQLite create the file if
            // it does not exist.
            SQLiteConnection conn = new SQLiteConnection(dbConnStr);
            return conn;
        }
        /// <summary>
        /// Reads the text of the "nuevaBase" element under a "configuracion" root; returns an empty
        /// string when the file, root or element is missing, or when reading fails.
        /// </summary>
        public static string LeerDatosConeccion()
        {
            try
            {
                string nuevaBase = "";
                string path2 = "";
                path2 = "c://Actualizador//Datosconeccion.xml";
                XmlTextReader reader = new XmlTextReader(path2);
                // With no resolver, external entities and DTDs in the file are not fetched.
                reader.XmlResolver = null;
                // descartar caracteres "muertos"
                reader.MoveToContent();
                string elementName = "";
                // comprobar si el elemento es el esperado
                //'configuracion'
                if ((reader.NodeType == XmlNodeType.Element) && (reader.Name == "configuracion"))
                {
                    // If "nuevaBase" appears more than once, the last text value wins.
                    while (reader.Read())
                    {
                        // si el elemento actual es de tipo inicio-elemento
                        if (reader.NodeType == XmlNodeType.Element)
                            elementName = reader.Name;
                        // determinar si es un elemento de texto
                        else
                        {
                            if ((reader.NodeType == XmlNodeType.Text) && (reader.HasValue))
                            {
                                // determinar el valor del elemento
                                switch (elementName)
                                {
                                    case "nuevaBase":
                                        nuevaBase = reader.Value;
                                        break;

                                }
                            }
                        }
                    }
                }
                reader.Close();
                return nuevaBase;
            }
            catch (Exception ex)
            {
                return "";
            }
        }
        /// <summary>
        /// Second SQLite database at a fixed path, separate from the one next to the executable;
        /// price list article factors are written here.
        /// </summary>
        public static System.Data.SQLite.SQLiteConnection CreateConnectionLite2()
        {
            SQLiteConnection conn = new SQLiteConnection(dbConnStr2);
            return conn;
        }
        /// <summary>
        /// Ruta  y nombre base de datos
        /// </summary>
        static string Path2 = "c:\\Grupo3Pedidos\\Grupo3lupa.sqlite";

        /// <summary>
        /// String de conexión con la base de datos
        /// </summary>
        static string dbConnStr2 = "Data Source=" + Path2 + ";Version=3;New=True;Compress=True;";
    }


}
