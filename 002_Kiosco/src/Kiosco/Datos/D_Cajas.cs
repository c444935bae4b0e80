/*
 * Reads and writes cash-register data in a SQLite database: the Cajas table itself, plus the
 * CajaRegistro sessions and cajamovimientos rows tied to it. The basic read and write methods each
 * open their own connection from D_GeneralBD.CreateConnectionLite, run one parameterized statement
 * and dispose everything before returning, so those calls share no connection. The query helpers
 * instead build SQL text by concatenating their arguments and pass it to the shared D_Manager
 * instance, which returns a DataTable. Several lookups return values through ref parameters and
 * leave them untouched when no row matches, so callers must preset them. Transfers are handed on
 * to D_CajaMovimientos.
 */
using System;
using System.Linq;
using System.Data;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Data.SQLite;

namespace Kiosco.Datos
{
    public class D_Cajas
    {
        /// <summary>
        /// Shared helper for the string-built queries below; its GetDTLite takes the SQL text and
        /// the methods here use its result as a DataTable.
        /// </summary>
        D_Manager objBD = new D_Manager();
        private D_GeneralBD.TipoProveedorDatos mOperacion = D_GeneralBD.TipoProveedorDatos.Lite;

        /// <summary>
        /// Maps each Cajas row to an E_Caja by column name, so the table must have Nombre and Id
        /// columns; a NULL Nombre becomes an empty string through Convert.ToString, while a NULL Id
        /// makes Convert.ToInt32 throw. An empty table yields an empty E_Cajas.
        /// </summary>
        public E_Cajas GetAll()
        {
            using (SQLiteConnection conn = D_GeneralBD.CreateConnectionLite())
            {
                conn.Open();
                using (SQLiteCommand cmd = new SQLiteCommand())
                {
                    cmd.Connection = conn;
                    cmd.CommandText = "SELECT * FROM Cajas";

                    E_Cajas objLista = new E_Cajas();
                    //que datareader usa ej dataReader generales
                    using (SQLiteDataReader reader = cmd.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            E_Caja newItem = new E_Caja();
                            newItem.Nombre = Convert.ToString(reader["Nombre"]);
                            newItem.Id = Convert.ToInt32(reader["Id"]);
                            //Si le agregamos new travajamos en instancia
                            objLista.Add(newItem);
                        }
                        // Returning from inside the using blocks still disposes the reader, the
                        // command and the connection, in that order.
                        return objLista;
                    }
                }
            }
        }

        //Es como si retornara una lista de 1 sola por eso tenemos que volver a enviar una lista y no un objeto solo de unica instancia
        public E_Cajas GetFirst()
        {
            using (SQLiteConnection conn = D_GeneralBD.CreateConnectionLite())
            {
                conn.Open();
                using (SQLiteCommand cmd = new SQLiteCommand())
                {
                    cmd.Connection = conn;
                    // LIMIT 1 without ORDER BY leaves the choice of row to SQLite, so the list
                    // holds at most one caja and is empty when the table is empty.
                    cmd.CommandText = "SELECT  * FROM Cajas limit 1";

                    E_Cajas objLista = new E_Cajas();
                    //que datareader usa ej dataReader generales
                    using (SQLiteDataReader reader = cmd.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            E_Caja newItem = new E_Caja();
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
        public E_Cajas GetOne(decimal id)
        {
            using (SQLiteConnection conn = D_GeneralBD.CreateConnectionLite())
            {
                conn.Open();
                using (SQLiteCommand cmd = new SQLiteCommand())
                {
                    cmd.Connection = conn;
                    cmd.CommandText = "SELECT * FROM Cajas where ID=@id";
                    // The decimal id is bound as an Int32 parameter; an id with no row gives an
                    // empty list rather than null.
                    cmd.Parameters.Add("@id", DbType.Int32).Value = id;

                    E_Cajas objLista = new E_Cajas();
                    //que datareader usa ej dataReader generales
                    using (SQLiteDataReader reader = cmd.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            E_Caja newItem = new E_Caja();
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
        /// Only Nombre is inserted and Id is left for the database to assign; the method returns
        /// the constant 1, not the new Id, so a caller needing the Id has to query for it
        /// afterwards.
        /// </summary>
        public int Add(E_Caja item)
        {
            string vMiSql = "";
            using (SQLiteConnection conn = D_GeneralBD.CreateConnectionLite())
            {
                conn.Open();
                using (SQLiteCommand cmd = new SQLiteCommand())
                {
                    cmd.Connection = conn;
                    vMiSql = @"INSERT INTO Cajas (Nombre)
                        VALUES (@Nombre)";

                    cmd.CommandText = vMiSql;

                    cmd.Parameters.AddWithValue("@Nombre", item.Nombre);
                    cmd.ExecuteNonQuery();
                    return 1;
                }
            }
        }

        /// <summary>
        /// Rewrites Nombre for the row whose id equals item.Id; when no row matches, nothing
        /// changes and no error is raised.
        /// </summary>
        public void Update(E_Caja item)
        {
            string vMiSql = "";
            using (SQLiteConnection conn = D_GeneralBD.CreateConnectionLite())
            {
                conn.Open();
                using (SQLiteCommand cmd = new SQLiteCommand())
                {
                    cmd.Connection = conn;
                    vMiSql = @"Update Cajas                    
                    set Nombre=@Nombre where id=@Id";

                    cmd.CommandText = vMiSql;

                    cmd.Parameters.AddWithValue("@Nombre", item.Nombre);
                    cmd.Parameters.AddWithValue("@Id", item.Id);
                    cmd.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Removes the caja with the given id; the statement runs through ExecuteScalar and its
        /// return value is ignored, so a missing id passes without notice.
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
                    vMiSql = @"delete from Cajas                   
                    where id=@Id";

                    cmd.CommandText = vMiSql;
                    cmd.Parameters.AddWithValue("@Id", id);
                    cmd.ExecuteScalar();
                }
            }
        }

        /// <summary>
        /// Returns a one-row table whose Pesos column sums importe over the movements of the given
        /// session with Borrado = 0, adding documentotipo 101 and 0 for every other type. When the
        /// session has no such movements at all, SUM has nothing to add and Pesos comes back NULL
        /// rather than 0.
        /// </summary>
        public DataTable GetDisponibles(long CajaRegistroId, bool blnCajaCentral)
        {
            string sentencia;

            sentencia = @"select sum(case when documentotipo in (101) then importe else 0 end) as Pesos          
            from cajamovimientos cm where cajaRegistroid=" + CajaRegistroId + " and Borrado = 0";

            // Runs the central-caja check before the sum; it may set blnCajaCentral to true but
            // does not change the returned table.
            GetSaldosDisponibles(CajaRegistroId, ref blnCajaCentral);

            return objBD.GetDTLite(sentencia);
        }

        /// <summary>
        /// Sets blnCajaCentral to true when CajaRegistro has at least one row with cajaid 1 and
        /// FechaCierre '01/01/1900'. It never sets the flag to false, so the caller's value stands
        /// when no such row exists.
        /// </summary>
        public void GetSaldosDisponibles(double CajaRegistroId, ref bool blnCajaCentral)
        {
            string sentenciaCentral = "select id from cajaregistro where cajaid=1 and fechacierre='01/01/1900'";
            DataTable tablaCentral = objBD.GetDTLite(sentenciaCentral);

            DataRow[] lista = tablaCentral.Select(null, null, DataViewRowState.CurrentRows);

            if (lista.Length > 0)
            { 
                foreach (DataRow row in tablaCentral.Rows) 
                { 
                    blnCajaCentral = true;
                }
            }
        }


        /// <summary>
        /// Lists CajaRegistro sessions whose FechaCierre is '01/01/1900', joined through the WHERE
        /// clause with their Cajas and Usuarios rows and ordered by the caja name aliased Cajero.
        /// UsuarioId 0 means no user filter; any other value, for example 7, appends " AND U.id=7".
        /// </summary>
        public DataTable GetAbiertas(int UsuarioId)
        {
            string strSQL;
            string strText;
            string strText2;
            string strText3;

            if (UsuarioId == 0)
            {
                strText3 = "";
            }
            else
            {
                strText3 = " AND U.id=" + UsuarioId;
            }

            strText2 = " AND Cr.FechaCierre = '01/01/1900'";

            strText = "Where Cr.CajaId = C.Id AND Cr.UsuarioId = U.Id";
            strText += strText2 + strText3;

            strSQL = "Select C.id as CajaId, Cr.Id as CajaRegId , C.Nombre As Cajero, U.Id As UsuarioId,U.nombre as usuario, Cr.FechaApertura,Cr.fechacierre From CajaRegistro Cr, Cajas C, Usuarios U " + strText + "  Order by Cajero";

            return objBD.GetDTLite(strSQL);
        }

        /// <summary>
        /// Returns the cajas that have no CajaRegistro row with FechaCierre '01/01/1900',
        /// optionally narrowed to names starting with the given text. Single quotes are doubled
        /// before the text goes into the LIKE pattern, so "O'R" becomes 'O''R%'. An empty string
        /// skips the filter, while null reaches the else branch and becomes '%', which keeps every
        /// caja with a non-null Nombre.
        /// </summary>
        public DataTable GetNoAbiertas(string UsuarioId)
        {
            string strSQL;
            string strUsuarioId;
            
            if (UsuarioId == "")
            { strUsuarioId = ""; }
            else
            { strUsuarioId = " AND Nombre like '" + (UsuarioId ?? "").Replace("'", "''") + "%'"; }

            strSQL = "Select Id, Nombre From Cajas Where Id not in (Select CajaId from CajaRegistro where FechaCierre = '01/01/1900')" + strUsuarioId;

            return objBD.GetDTLite(strSQL);
        }

        /// <summary>
        /// Finds the session with the highest cajaregistroid among the movements of the given
        /// comprobante type and id. It sets strCajaNombre to that session's caja and user names
        /// joined by a space, and also sets its FechaApertura, and sets CajaId to the session's
        /// CajaRegistro id. With no matching movement the subquery yields NULL, no row comes back,
        /// and all three ref arguments keep the caller's values.
        /// </summary>
        public void GetCajaNombre(int intComprobanteTipo, double dblComprobanteId, ref String strCajaNombre, ref DateTime FechaApertura, ref long CajaId)
        {
            string strSQL;
            DataTable tb;
            
            strSQL = "select cr.id,C.Nombre || ' ' || U.Nombre as Caja,Cr.FechaApertura from CajaRegistro CR inner join Cajas C on CR.Cajaid=C.id inner join Usuarios U on CR.usuarioid=U.Id where cr.id=(Select max(cm.cajaregistroid) from cajamovimientos cm where cm.comprobantetipo = " + intComprobanteTipo + " and cm.comprobanteid= " + dblComprobanteId + ")";
            
            tb = objBD.GetDTLite(strSQL);

            DataRow[] lista = tb.Select(null, null, DataViewRowState.CurrentRows);

            if (lista.Length > 0)
            {
                foreach (DataRow row in tb.Rows) 
                { 
                    strCajaNombre = row["caja"].ToString();
                    // Convert.ToDateTime parses the value as text, so the stored FechaApertura
                    // must be readable in the current culture's date format.
                    FechaApertura = Convert.ToDateTime(row["FechaApertura"]);

                    CajaId = Convert.ToInt64(row["Id"]);
                }
            }
        }

        /// <summary>
        /// Lists sessions with their caja name, user name, dates and Ingreso total. A
        /// dblCajaRegistroId of 0 means every caja; any other value is compared with cr.cajaid and
        /// so selects the sessions of that caja.
        /// </summary>
        public DataTable GetCajasRegistros(DateTime dteFecha, double dblCajaRegistroId)
        {
            string strSQL;
            
            if (dblCajaRegistroId == 0)
            {
                // The opening date, stored as dd/MM/yyyy text, is compared as yyyyMMdd with the
                // given date. Ingreso sums only positive amounts and gives 0 when
                // there are none. For example, 100, -40 and 25 give 125. Sessions that are still
                // open appear regardless of their opening date.
                strSQL = "select cr.id,c.Nombre as caja,u.Nombre as usuario,cr.FechaApertura,cr.FechaCierre, ifnull((select sum(cm.importe) from cajamovimientos cm where cm.cajaregistroid=cr.id and importe > 0 ),0.0) as Ingreso from cajas c inner join cajaregistro cr on c.id=cr.cajaid inner join usuarios u on cr.usuarioid=u.id where substr(cr.fechaapertura,7,4)||substr(cr.fechaapertura,4,2)||substr(cr.fechaapertura,1,2) >=  '" + dteFecha.ToString("yyyyMMdd") + "' or cr.fechacierre ='01/01/1900'";
            }
            else
            {
                // The date-or-open condition is wrapped in parentheses so the cr.cajaid filter
                // applies to both parts; without them AND would bind first, and open sessions of
                // every caja would still be listed.
                strSQL = "select cr.id,c.Nombre as caja,u.Nombre as usuario,cr.FechaApertura,cr.FechaCierre, ifnull((select sum(cm.importe) from cajamovimientos cm where cm.cajaregistroid=cr.id and importe > 0 ),0.0) as Ingreso from cajas c inner join cajaregistro cr on c.id=cr.cajaid inner join usuarios u on cr.usuarioid=u.id where (substr(cr.fechaapertura,7,4)||substr(cr.fechaapertura,4,2)||substr(cr.fechaapertura,1,2) >=  '" + dteFecha.ToString("yyyyMMdd") + "' or cr.fechacierre ='01/01/1900') and cr.cajaid= " + dblCajaRegistroId;
            }

            return objBD.GetDTLite(strSQL);
        }

        /// <summary>
        /// Forwards the transfer to D_CajaMovimientos with intCotiUSS fixed at 1 and the extra flag
        /// set to true; every other argument passes through unchanged.
        /// </summary>
        public void Transferir(int CajaRegistroIdOrigen, int CajaRegistroIdDestino, int intUsuarioIdDestino, Double Pesos, DataTable DTCajasAbiertas, int intOpcion, int intTransferenciaDestino)
        {
            double intCotiUSS = 1;
            D_CajaMovimientos D_CM = new D_CajaMovimientos();
            D_CM.Transferir(CajaRegistroIdOrigen, CajaRegistroIdDestino, intUsuarioIdDestino, Pesos, DTCajasAbiertas, intOpcion, intTransferenciaDestino, true, intCotiUSS);
        }

        /// <summary>
        /// Returns the Cajaid of the given CajaRegistro row by overwriting the parameter, so an id
        /// with no row comes back as the input itself. The value is converted through its string
        /// form, so a NULL Cajaid becomes an empty string and Convert.ToInt32 throws a
        /// FormatException.
        /// </summary>
        public int GetCajaId(int lngCajaRegistroId)
        {
            string strSQL;
            strSQL = "Select Cajaid from CajaRegistro where id=" + lngCajaRegistroId;

            DataTable tb;
            tb = objBD.GetDTLite(strSQL);

            DataRow[] lista = tb.Select(null, null, DataViewRowState.CurrentRows);

            if (lista.Length > 0)
            {
                foreach (DataRow row in tb.Rows) 
                { 
                    lngCajaRegistroId = Convert.ToInt32(row["Cajaid"].ToString());
                }
            }

            return lngCajaRegistroId;
        }

        /// <summary>
        /// Returns the UsuarioId of the given session, or the input value when there is none.
        /// </summary>
        public int GetusuarioId(int lngCajaRegistroId)
        {
            // As in GetCajaId, the parameter doubles as the result, and a NULL UsuarioId fails in
            // Convert.ToInt32 because its string form is empty.
            string strSQL;
            strSQL = "Select UsuarioId from CajaRegistro where id=" + lngCajaRegistroId;

            DataTable tb;
            tb = objBD.GetDTLite(strSQL);

            DataRow[] lista = tb.Select(null, null, DataViewRowState.CurrentRows);

            if (lista.Length > 0)
            {
                foreach (DataRow row in tb.Rows) 
                { 
                    lngCajaRegistroId = Convert.ToInt32(row["UsuarioId"].ToString());
                }
            }

            return lngCajaRegistroId;
        }
    }
}
