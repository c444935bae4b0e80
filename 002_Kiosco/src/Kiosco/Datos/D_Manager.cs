using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using System.Data.OleDb;
using System.Data.SQLite;

namespace Kiosco.Datos
{
    /// <summary>
    ///     Básico manejador de la base de datos. En vez de crear un objeto de acceso por cada tabla, que
    ///     sería una implementacion "de manualito", el data access manager puede servirnos
    ///     para, sin ir mucho más lejos, ejecutar las órdenes básicas (select, update, insert y delete).
    ///     Además, el data access manager también se encarga de abrir/cerrar la conexión.
    /// </summary>
    public class D_Manager
    {
        //  The command object.
        private SqlCommand oCmd;

        //  Our database connection.
        private SqlConnection oCnn;

        private SqlDataAdapter oDAd;
        //Declaratoria de varables para MDB

        private OleDbCommand oCmdOleDB;
        private OleDbConnection oCnnOleDB;
        private OleDbDataAdapter oDAdOleDB;
        //Declaratoria de varables para SQLLITE
        private SQLiteCommand oCmdLite;
        private SQLiteConnection oCnnLite;
        private SQLiteDataAdapter oDadLite;

        /// <summary>
        ///     Execute a send SQL.
        /// </summary>
        /// <param name="strsql">
        ///     SQL String.
        /// </param>
        public bool SQLExecute(string strsql)
        {  // Declare the database connection.

            // Any SqlException yields false, so callers cannot tell a syntax error from a lost
            // connection. Other exception types propagate.
            try
            {
                oCnn = D_GeneralBD.CreateConnection();
                // Initialize the command object type.
                oCmd = new SqlCommand(strsql, oCnn);
                oCmd.Connection.Open(); // intenta abrir la conexión
                oCmd.ExecuteNonQuery(); // ejecuta primero, con una conexión ya abierta
                // Close is reached only on success; if ExecuteNonQuery throws, the connection
                // stays open in oCnn until it is replaced or collected.
                oCmd.Connection.Close(); // se cierra la conexión
                return true;
            }
            catch (System.Data.SqlClient.SqlException)
            {
                return false;
            }
        }

        /// <summary>
        ///     Execute a send SQLLite.
        /// </summary>
        /// <param name="strsql">
        ///     SQL String.
        /// </param>
        public bool SQLExecuteLite(string strsql)
        {  // Declare the database connection.
            try
            {
                // The connection and its command are disposed on return, so no file handle is
                // left open.
                using (oCnnLite = D_GeneralBD.CreateConnectionLite())
                // Initialize the command object type.
                using (oCmdLite = new SQLiteCommand(strsql, oCnnLite))
                {
                    oCmdLite.Connection.Open();
                    oCmdLite.ExecuteNonQuery();
                    return true;
                }
            }
            catch (SQLiteException)
            {
                return false;
            }
        }

        /// <summary>
        /// Same as SQLExecuteLite but against the connection from CreateConnectionLite2.
        /// </summary>
        public bool SQLExecuteLite2(string strsql)
        {
            try
            {
                using (oCnnLite = D_GeneralBD.CreateConnectionLite2())
                // Initialize the command object type.
                using (oCmdLite = new SQLiteCommand(strsql, oCnnLite))
                {
                    oCmdLite.Connection.Open();
                    oCmdLite.ExecuteNonQuery();
                    return true;
                }
            }
            catch (SQLiteException)
            {
                return false;
            }
        }

        /// <summary>
        ///     Execute a send returns int.
        /// </summary>
        /// <param name="strsql">
        ///     SQL String.
        /// </param>
        public int SQLExecutetoInt(string strsql)
        {  // Declare the database connection.

            try
            {
                oCnn = D_GeneralBD.CreateConnection();
                // Initialize the command object type.
                oCmd = new SqlCommand(strsql, oCnn);
                oCmd.Connection.Open(); // intenta abrir la conexión
                // ExecuteNonQuery returns rows affected; for statements that affect no rows, such
                // as DDL, it returns -1.
                int cant = oCmd.ExecuteNonQuery(); // ejecuta primero, con una conexión ya abierta
                oCmd.Connection.Close(); // se cierra la conexión
                return cant;
            }
            catch (System.Data.SqlClient.SqlException)
            {
                // A failure returns 0, the same value as a statement that matched no rows.
                return 0;
            }
        }

        /// <summary>
        /// Rows-affected variant for the CreateConnectionLite2 database; the connection is closed
        /// on return.
        /// </summary>
        public int SQLLiteExecutetoInt2(string strsql)
        {
            try
            {
                using (oCnnLite = D_GeneralBD.CreateConnectionLite2())
                // Initialize the command object type.
                using (oCmdLite = new SQLiteCommand(strsql, oCnnLite))
                {
                    oCmdLite.Connection.Open(); // intenta abrir la conexión
                    return oCmdLite.ExecuteNonQuery(); // ejecuta primero, con una conexión ya abierta
                }
            }
            catch (SQLiteException)
            {
                return 0;
            }
        }

        /// <summary>
        ///     Execute a send returns int.
        /// </summary>
        /// <param name="strsql">
        ///     SQL String.
        /// </param>
        public int SQLLiteExecutetoInt(string strsql)
        {  // Declare the database connection.

            try
            {
                using (oCnnLite = D_GeneralBD.CreateConnectionLite())
                // Initialize the command object type.
                using (oCmdLite = new SQLiteCommand(strsql, oCnnLite))
                {
                    oCmdLite.Connection.Open(); // intenta abrir la conexión
                    return oCmdLite.ExecuteNonQuery(); // ejecuta primero, con una conexión ya abierta
                }
            }
            catch (SQLiteException)
            {
                return 0;
            }
        }

        /// <summary>
        ///     Execute a SQL string returning a Data Reader.
        /// </summary>
        /// <param name="strsql">
        ///     SQL String.
        /// </param>
        public SqlDataReader GetDR(string strsql)
        {
            try
            {
                // Declare the database connection.
                oCnn = D_GeneralBD.CreateConnection();
                // Initialize the command object type.
                oCmd = new SqlCommand(strsql, oCnn);
                oCmd.Connection.Open(); // intenta abrir la conexión
                // CloseConnection ties the connection's lifetime to the reader, so the caller must
                // dispose the reader to release it.
                return oCmd.ExecuteReader(CommandBehavior.CloseConnection);
            }
            catch (System.Data.SqlClient.SqlException)
            {
                // Send error.
                return null;
            }
        }

        /// <summary>
        ///     Execute a SQL string returning a Data Reader.
        /// </summary>
        /// <param name="strsql">
        ///     SQL String.
        /// </param>
        public SQLiteDataReader GetDRLite(string strsql)
        {
            try
            {
                // Declare the database connection.
                oCnnLite = D_GeneralBD.CreateConnectionLite();
                // Initialize the command object type.
                oCmdLite = new SQLiteCommand(strsql, oCnnLite);
                oCmdLite.Connection.Open(); // intenta abrir la conexión
                // The caller owns the returned reader and must dispose it; disposing closes the
                // SQLite connection too.
                return oCmdLite.ExecuteReader(CommandBehavior.CloseConnection);
            }
            catch (SQLiteException)
            {
                // Send error.
                return null;
            }
        }

        /// <summary>
        ///     Cargar los parámetros.
        /// </summary>
        /// <param name="Comando">
        ///     Comando.
        /// </param>
        /// <param name="Args">
        ///     Arvg.
        /// </param>
        protected void CargarParametros(IDbCommand Comando, object[] Args)
        {
            // Args[i] goes to parameter i + 1 because slot 0 is skipped, so Comando.Parameters
            // must hold at least Args.Length + 1 entries or the indexer throws.
            var i = 0;
            for (i = 0; i <= Args.GetUpperBound(0); ++i)
            {
                try
                {
                    ((SqlParameter)(((IList)(Comando.Parameters))[i + 1])).Value = Args[i];
                }
                catch (Exception ex)
                {
                    // Rethrowing with "throw ex" resets the stack trace to this line.
                    throw ex;
                }
            }
        }

        /// <summary>
        /// Static, so the cached commands are shared by every D_Manager instance and live for the
        /// whole process; Hashtable writes are not synchronized.
        /// </summary>
        private static Hashtable mColComandos = new Hashtable();

        /// <summary>
        /// Es la coleccion en la cual se guardan los comandos, mas abajo muestro la función
        /// </summary>
        /// <param name="ProcedimientoAlmacenado"></param>
        /// <returns></returns>
        protected IDbCommand Comando(string ProcedimientoAlmacenado)
        {
            SqlCommand Comando = null;
            // The cache is keyed by procedure name only, so the first command built for a name is
            // reused on every later call.
            if (!mColComandos.Contains(ProcedimientoAlmacenado))
            {
                // A new data base connection, opened by whoever runs the command.
                oCnn = D_GeneralBD.CreateConnection();
                // Creates a commando. 
                Comando = new SqlCommand(ProcedimientoAlmacenado, oCnn);
                Comando.CommandType = CommandType.StoredProcedure;
                mColComandos.Add(ProcedimientoAlmacenado, Comando);
            }
            else
            {
                Comando = (SqlCommand)mColComandos[ProcedimientoAlmacenado];
            }
            return Comando;
        }

        /// <summary>
        /// Ejecuta comandos de edicion de la tabla.
        /// </summary>
        /// <param name="ProcedimientoAlmacenado"></param>
        /// <param name="Argumentos"></param>
        public int Ejecutar(string ProcedimientoAlmacenado, params object[] Argumentos)
        {
            // Returns 0 without touching the database.
            return 0;
        }

        /// <summary>
        ///     Select general.
        /// </summary>
        /// <param name="sql">
        ///     SqlString.
        /// </param>
        public DataTable GetDT(string sql)
        {
            DataTable miTabla = null;
            try
            {

                // Create a data base connection, closed with its command when Fill is done.
                using (oCnn = D_GeneralBD.CreateConnection())
                using (var Command = new SqlCommand())
                {
                    oCnn.Open();
                    // Open database connection.
                    //Creation and initialization of the command object.
                    Command.CommandText = sql; // Command sql.
                    Command.Connection = oCnn;
                    Command.CommandType = CommandType.Text; // Type of query.

                    var da = new SqlDataAdapter(Command); // dataadapter.

                    miTabla = new DataTable();

                    da.Fill(miTabla); //DataTable (miTabla).
                }

            }
            catch (Exception ex)
            {
                // Catches errors.
                throw ex;
            }
            // Never null on return: an exception escapes before this line, otherwise miTabla is a
            // filled, possibly empty, table.
            return miTabla;
        }

        /// <summary>
        ///     Select general.
        /// </summary>
        /// <param name="sql">
        ///     SqlString.
        /// </param>
        public DataTable GetDTLite(string sql)
        {
            DataTable miTabla = null;
            try
            {

                // Create a data base connection, closed with its command when Fill is done.
                using (oCnnLite = D_GeneralBD.CreateConnectionLite())
                using (var Command = new SQLiteCommand())
                {
                    oCnnLite.Open();
                    // Open database connection.
                    //Creation and initialization of the command object.
                    Command.CommandText = sql; // Command sql.
                    Command.Connection = oCnnLite;
                    Command.CommandType = CommandType.Text; // Type of query.

                    var da = new SQLiteDataAdapter(Command); // dataadapter.

                    miTabla = new DataTable();

                    da.Fill(miTabla); //DataTable (miTabla).
                }

            }
            catch (Exception ex)
            {
                // Catches errors.
                throw ex;
            }
            return miTabla;
        }

        /// <summary>
        ///     Retira la conexion CnnLite
        /// </summary>
        public SQLiteConnection GetLiteCnn()
        {
            try
            {
                // The returned connection is not opened here; the caller opens and disposes it.
                oCnnLite = D_GeneralBD.CreateConnectionLite();
                return oCnnLite;
            }
            catch (Exception )
            {
                return null;
            }
        }

        /// <summary>
        ///     Crea la base de datos y la conexion apuntada a ella
        /// </summary>
        public void CrearBBDDSiNoExiste()
        {
            // The path checked is fixed, not the database CreateConnectionLite opens, so the
            // tables are created only when missing.
            if (!System.IO.File.Exists(@"C:\personal.sqlite"))
            {
                oCnnLite = D_GeneralBD.CreateConnectionLite();
                // Opening a SQLite connection to a missing file creates it, which lets the CREATE
                // TABLE statements below run.
                oCnnLite.Open();
                //Declaro la cadena de creacion de tabla .........
                string crearTab = "CREATE TABLE IF NOT EXISTS ciudad (codigo VARCHAR(2) PRIMARY KEY, \r\n" + "                      nombre VARCHAR(30));";
                //Ejecuto
                var cmdCrearTab = new SQLiteCommand(crearTab, oCnnLite);
                cmdCrearTab.ExecuteNonQuery();
                //Declaro la cadena de creacion de tabla .........
                crearTab = "CREATE TABLE IF NOT EXISTS persona (codigo VARCHAR(2) PRIMARY KEY, " + "nombre VARCHAR(30), " + "codigoCiudad VARCHAR(2) );";
                //Ejecuto
                cmdCrearTab = new SQLiteCommand(crearTab, oCnnLite);
                // persona.codigoCiudad matches the two-character ciudad.codigo, but no foreign key
                // is declared, so SQLite does not enforce the link.
                cmdCrearTab.ExecuteNonQuery();
            }
            else
            {
                // Either branch leaves oCnnLite open for later use.
                oCnnLite = D_GeneralBD.CreateConnectionLite();
                oCnnLite.Open();
            }
        }
    }
}
