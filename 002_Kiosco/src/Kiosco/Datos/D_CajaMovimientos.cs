/*
 * Records, lists and voids cash-register movements in a SQLite database. A register session is a
 * CajaRegistro row whose FechaCierre still holds the '01/01/1900' sentinel written by AbreCaja.
 * RegistrarMovimiento stores signed rows in CajaMovimientos. Transferir can close the origin
 * session and open new ones, then writes a MovimientosEntreCajas row and an egress/ingress pair of
 * movements. GetDetalle sums a session's movements per voucher. AnularMovimiento checks whether a
 * voucher may be voided, may post counter-entries through GenerarContraAsiento against register
 * 1's open session, and then soft-deletes the voucher's rows.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using System.Data.SqlTypes;
using System.Data.SQLite;

namespace Kiosco.Datos
{
    public class D_CajaMovimientos
    {
        /// <summary>
        /// Shared query helper: every method uses it for reads that return a DataTable or reader
        /// and for plain statements, while inserts with parameters open their own SQLite
        /// connection.
        /// </summary>
        D_Manager objBD = new D_Manager();
        D_GeneralBD.TipoProveedorDatos mOperacion = D_GeneralBD.TipoProveedorDatos.Lite;
        #region Abrir Caja
        #region Funciones Publicas

        /// <summary>
        /// Starts a new session for register Cajaid and user Usuarioid. Later lookups find the open
        /// session of a register by matching this sentinel closing date.
        /// </summary>
        public void AbreCaja(int Cajaid, int Usuarioid)
        {
            string sSQL;
            sSQL = "";
            using (var objConn = D_GeneralBD.CreateConnectionLite())
            {
                objConn.Open();
                using (var cmd = new SQLiteCommand())
                {
                    cmd.Connection = objConn;
                    // The opening time is stored as text in the current culture's date format, and
                    // the ids are written into the statement as numbers.
                    sSQL = "INSERT INTO CajaRegistro " +
                        "(CajaId, UsuarioId, FechaApertura, FechaCierre) VALUES " +
                        "(" + Cajaid + "," + Usuarioid + ",'" + DateTime.Now.ToString() + "','01/01/1900')";
                    cmd.CommandText = sSQL;
                    cmd.ExecuteNonQuery();

                }
            }
        }
        #endregion
        #endregion
        /// <summary>
        /// Follows a cobro through its current-account links to the linked document id, keeping
        /// only entries with compdoctipo = 1; returns 0 when nothing matches.
        /// </summary>
        public int GetComprobanteIdFromCobro(int CobroId)
        {
            int intComprobanteId = 0;
            DataTable dtCobro;
            string strSql = "SELECT ccc.compdocid as id  FROM cobros c\r\n                inner join cobroscuentacorriente cobcc on  cobcc.cobroid=c.id\r\n                inner join cuentacorrienteclientes ccc on ccc.id=cobcc.cuentacorrienteid and compdoctipo=1\r\n                where c.id= " + CobroId;

            dtCobro = objBD.GetDTLite(strSql);
            // The filtered array is used only to test for rows; if several rows come back, the
            // loop overwrites the id, so the last row read wins.
            DataRow[] drCobro = dtCobro.Select(null, null, DataViewRowState.CurrentRows);
            if (drCobro.Length > 0)
            {
                foreach (DataRow drC in dtCobro.Rows)
                {
                    intComprobanteId = Convert.ToInt32(drC["id"].ToString());
                }

            }
            return intComprobanteId;

        }
        /// <summary>
        /// Inserts one non-deleted movement into session pCajaRegistroId. An egress (pIngreso
        /// false) is stored with its amount negated, so summing importe over a session gives its
        /// balance. For example, an egress of 150 is saved as -150.
        /// </summary>
        public void RegistrarMovimiento(double pComprobanteId, int pComprobanteTipo, int pDocumentoTipo, long pDocumentoId, DateTime pFecha, double pImporte, bool pIngreso, int pCajaRegistroId)
        {
            try
            {
                string sSql;
                // Only Cobro vouchers and type 30 are refused on a closed session. Transfers (type
                // 200) skip this check, which lets Transferir post the egress into an origin
                // session it has just closed.
                if (pComprobanteTipo == E_Comprobantes.Cobro || pComprobanteTipo == 30)
                {
                    // A closed session is one whose FechaCierre differs from the '01/01/1900'
                    // sentinel that AbreCaja writes on opening.
                    sSql = "select id from cajaregistro where fechacierre<>'01/01/1900' and id= " + pCajaRegistroId;
                    DataTable dtcaja = objBD.GetDTLite(sSql);

                    DataRow[] drCaja = dtcaja.Select(null, null, DataViewRowState.CurrentRows);
                    if (drCaja.Length > 0)
                    {
                        foreach (DataRow drc in dtcaja.Rows)
                        {
                            throw new System.ArgumentException("La caja de Origen/destino esta cerrada.");
                        }
                    }


                }
                // Both branches use the same statement; the only difference is the sign change
                // applied to the amount in the egress branch.
                if (pIngreso)
                {
                    sSql = "Insert INTO CajaMovimientos (borrado,ComprobanteId,ComprobanteTipo,Documentoid,DocumentoTipo,FechaRegistro,importe,CajaRegistroId) VALUES (0,@pComprobanteId,@pComprobanteTipo,@pDocumentoId,@pDocumentoTipo,@pFecha,@pImporte,@pCajaRegistroId)";
                }
                else
                {
                    sSql = "Insert INTO CajaMovimientos (borrado,ComprobanteId,ComprobanteTipo,Documentoid,DocumentoTipo,FechaRegistro,importe,CajaRegistroId) VALUES (0,@pComprobanteId,@pComprobanteTipo,@pDocumentoId,@pDocumentoTipo,@pFecha,@pImporte,@pCajaRegistroId)";
                    pImporte = pImporte * -1;
                }
                using (var objConn = D_GeneralBD.CreateConnectionLite())
                {
                    objConn.Open();
                    using (var cmd = new SQLiteCommand())
                    {
                        cmd.Connection = objConn;
                        cmd.CommandText = sSql;
                        cmd.Parameters.AddWithValue("@pComprobanteId", pComprobanteId);
                        cmd.Parameters.AddWithValue("@pComprobanteTipo", pComprobanteTipo);
                        cmd.Parameters.AddWithValue("@pDocumentoId", pDocumentoId);
                        cmd.Parameters.AddWithValue("@pDocumentoTipo", pDocumentoTipo);
                        cmd.Parameters.AddWithValue("@pFecha", pFecha);
                        cmd.Parameters.AddWithValue("@pImporte", pImporte);
                        cmd.Parameters.AddWithValue("@pCajaRegistroId", pCajaRegistroId);
                        cmd.ExecuteNonQuery();
                    }
                }
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Returns one row per voucher (ComprobanteTipo, ComprobanteId) among the session's
        /// non-deleted movements. Amounts are split into columns by document type: 101 pesos, 102
        /// dollars, 103/104 tickets, 110 third-party cheques, and 130/140 pagarés.
        /// </summary>
        public DataTable GetDetalle(int CajaRegistroId, bool blnCajaCentral)
        {
            StringBuilder sSQL = new StringBuilder();
            sSQL.Append("SELECT MAX(Cm.ComprobanteTipo) AS comprobantetipo,");
            sSQL.Append(" MAX(cm.comprobanteid) AS ComprobanteId, MAX(Cm.FechaRegistro) AS FechaRegistro,");
            // For a type 200 movement, the comprobante column reads 'CONTRA-ASIENTO' when its
            // joined MovimientosEntreCajas row has a non-zero comprobantetipo.
            sSQL.Append(" MAX(CASE WHEN cm.comprobantetipo = 200 THEN (CASE WHEN mec1.comprobantetipo <> 0 THEN 'CONTRA-ASIENTO' ELSE 'cd.nombre' END)");
            sSQL.Append(" ELSE 'cd.nombre' END) AS comprobante, SUM(CASE WHEN cm.documentotipo IN (101) THEN cm.importe ELSE 0.0 END) AS pesos, ");
            sSQL.Append(" SUM(CASE WHEN cm.documentotipo IN (102) THEN cm.importe ELSE 0.0 END) AS Dolares, SUM(CASE WHEN cm.documentotipo IN (103, 104) ");
            sSQL.Append(" THEN cm.importe ELSE 0.0 END) AS Tickets, SUM(CASE WHEN cm.documentotipo = 110 THEN cm.importe ELSE 0.0 END) AS ChequesTerceros, ");
            sSQL.Append(" SUM(CASE WHEN cm.documentotipo = 140 OR");
            // ie is 'i' when the voucher's net is positive and 'e' otherwise. For example, rows of
            // +500 and -200 net to 300, giving 'i'; a net of 0 gives 'e'.
            sSQL.Append(" cm.documentotipo = 130 THEN cm.importe ELSE 0.0 END) AS Pagares, CASE WHEN SUM(cm.importe) > 0 THEN 'i' ELSE 'e' END AS ie");
            sSQL.Append(" FROM CajaMovimientos AS Cm LEFT JOIN");
            // Only type 200 movements find their MovimientosEntreCajas row; every other voucher
            // type is listed with no match.
            sSQL.Append(" MovimientosEntreCajas AS mec1 ON Cm.ComprobanteTipo = 200 AND Cm.ComprobanteId = mec1.Id ");
            sSQL.Append(" ");
            sSQL.Append(" WHERE(Cm.Borrado = 0) and  cm.cajaregistroid = " + CajaRegistroId);
            // Because the rows are grouped by type and id, the MAX over those columns simply
            // returns the group's values, and FechaRegistro is the latest date in the group.
            sSQL.Append(" GROUP BY Cm.ComprobanteTipo, Cm.ComprobanteId");
            sSQL.Append(" ORDER BY fechaRegistro,IE DESC");

            return objBD.GetDTLite(sSQL.ToString());
        }

        /// <summary>
        /// Moves Pesos from session CajaRegistroIdOrigen to CajaRegistroIdDestino. intOpcion 2
        /// closes the origin session first. Option 3 also opens a new session on the origin
        /// register for the destination user. The transfer is recorded as a MovimientosEntreCajas
        /// row plus one movement on each side.
        /// </summary>
        public void Transferir(int CajaRegistroIdOrigen, int CajaRegistroIdDestino, int intUsuarioIdDestino, double Pesos,
                               DataTable DTCajasAbiertas, int intOpcion, int intTransferenciaDestino, bool blnTransferenciaEgresa,
                               double dblPagoId)
        {

            double dblTranAux;
            int intProximaCajaIdOrigen = 0;
            // User 1 remains the origin user when no origin row in DTCajasAbiertas supplies one.
            int intUsuarioIdOrigen = 1;

            try
            {
                bool Destino;
                bool blnPesos;
                // Only a non-zero intTransferenciaDestino leads into the transfer; with 0 the
                // method returns without touching the database.
                if (intTransferenciaDestino == 0)
                {
                    blnPesos = true;
                    Destino = false;
                }
                else
                {
                    blnPesos = false;
                    Destino = true;
                }
                if (Destino)
                {
                    // When no destination user is given, it is taken from the open-register table,
                    // and a destination row with an empty CajaRegId counts as a closed register.
                    if (intUsuarioIdDestino == 0)
                    {
                        // If several rows match, the last one sets the user; if none match,
                        // intUsuarioIdDestino stays 0 and is inserted as 0.
                        DataRow[] drCajas = DTCajasAbiertas.Select("CajaRegId=" + CajaRegistroIdDestino);
                        for (int i = 0; i < drCajas.Length; i++)
                        {
                            if (drCajas[i]["CajaRegId"].ToString() == "")
                            {
                                throw new System.ArgumentException("La caja de destino esta cerrada.");
                            }
                            intUsuarioIdDestino = Convert.ToInt32(drCajas[i]["Usuarioid"]);
                        }
                    }
                    DataRow[] drCajasOrigen = DTCajasAbiertas.Select("CajaRegId=" + CajaRegistroIdOrigen);
                    for (int i = 0; i < drCajasOrigen.Length; i++)
                    {
                        // Origin rows with an empty CajaId are skipped, so they neither set the
                        // origin user nor, under option 3, open a session.
                        if (drCajasOrigen[i]["CajaId"].ToString() == "")
                        {
                            continue;
                        }
                        intUsuarioIdOrigen = Convert.ToInt32(drCajasOrigen[i]["Usuarioid"]);
                    }
                    if (intOpcion == 2 || intOpcion == 3)
                    {
                        string sSQLUPDATE;
                        // SQLite's date() writes the current date as YYYY-MM-DD text, which no
                        // longer equals the sentinel, so later checks see this session as closed.
                        sSQLUPDATE = "UPDATE CajaRegistro SET FechaCierre = date()  WHERE Id = " + CajaRegistroIdOrigen;
                        using (var objConn0 = D_GeneralBD.CreateConnectionLite())
                        {
                            objConn0.Open();
                            using (var cmd0 = new SQLiteCommand())
                            {
                                cmd0.Connection = objConn0;
                                cmd0.CommandText = sSQLUPDATE;
                                cmd0.ExecuteNonQuery();
                            }
                        }
                    }
                    if (intOpcion == 3)
                    {
                        // In a transfer within the same register, the money goes from the session
                        // just closed into its successor. For example, session 40 of register 2 is
                        // closed, AbreCaja creates session 41, and 41 becomes the destination, so
                        // 40 gets -Pesos and 41 gets +Pesos.
                        if (CajaRegistroIdOrigen == CajaRegistroIdDestino)
                        {
                            for (int i = 0; i < drCajasOrigen.Length; i++)
                            {
                                intProximaCajaIdOrigen = Convert.ToInt32(drCajasOrigen[i]["Cajaid"]);
                                // The register id passes through Convert.ToByte, so an id above
                                // 255 raises an OverflowException before any session is opened.
                                AbreCaja(Convert.ToByte(drCajasOrigen[i]["Cajaid"]), intUsuarioIdDestino);
                            }

                            // Finds the newly opened session by its sentinel closing date; if the
                            // register has more than one open session, the last row read becomes
                            // the destination.
                            string strSql = "Select id from cajaregistro where cajaid= " + intProximaCajaIdOrigen + " and fechacierre= '01/01/1900'";
                            DataTable dtCaja = objBD.GetDTLite(strSql);

                            DataRow[] drCaja = dtCaja.Select(null, null, DataViewRowState.CurrentRows);

                            if (drCaja.Length > 0)
                            {
                                foreach (DataRow drM in dtCaja.Rows)
                                {
                                    CajaRegistroIdDestino = Convert.ToInt32(drM["id"].ToString());

                                }
                            }
                        }
                        else
                        {
                            // The origin register gets a new session under the destination user,
                            // while the transfer itself still goes to CajaRegistroIdDestino as
                            // given.
                            for (int i = 0; i < drCajasOrigen.Length; i++)
                            {
                                intProximaCajaIdOrigen = Convert.ToInt32(drCajasOrigen[i]["Cajaid"]);
                                AbreCaja(Convert.ToByte(drCajasOrigen[i]["Cajaid"]), intUsuarioIdDestino);
                            }
                        }

                    }
                    string sSQLInsert;
                    // The row is written with the sentinel FechaBorrado and ComprobanteTipo 1. The
                    // trailing SELECT returns the new row id from the same connection.
                    sSQLInsert = "Insert INTO MovimientosEntreCajas (FechaBorrado,IngresoUsuarioId,IngresaCajaRegistroId,EgresoUsuarioId,EgresoCajaRegistroId,FechaRegistro,Importe,ComprobanteTipo) values ('01/01/1900',@intUsuarioIdDestino,@CajaRegistroIdDestino,@intUsuarioIdOrigen,@CajaRegistroIdOrigen,@Tiempo,@Importe,@ComprobanteTipo);SELECT last_insert_rowid()";
                    using (var objConn1 = D_GeneralBD.CreateConnectionLite())
                    {
                        objConn1.Open();
                        using (var cmd1 = new SQLiteCommand())
                        {
                            cmd1.Connection = objConn1;
                            cmd1.CommandText = sSQLInsert;
                            cmd1.Parameters.AddWithValue("@pComprobanteId", 0);
                            cmd1.Parameters.AddWithValue("@intUsuarioIdDestino", intUsuarioIdDestino);
                            cmd1.Parameters.AddWithValue("@CajaRegistroIdDestino", CajaRegistroIdDestino);
                            cmd1.Parameters.AddWithValue("@intUsuarioIdOrigen", intUsuarioIdOrigen);
                            cmd1.Parameters.AddWithValue("@CajaRegistroIdOrigen", CajaRegistroIdOrigen);
                            // Only the date is stored, as text in the current culture's format.
                            cmd1.Parameters.AddWithValue("@Tiempo", DateTime.Today.ToString());
                            cmd1.Parameters.AddWithValue("@Importe", Pesos);
                            cmd1.Parameters.AddWithValue("@ComprobanteTipo", 1);
                            // The new MovimientosEntreCajas id becomes the ComprobanteId of both
                            // movements posted below.
                            dblTranAux = Convert.ToInt32(cmd1.ExecuteScalar());
                        }
                    }

                    // With Pesos equal to 0, the MovimientosEntreCajas row is still written, but
                    // no cash movements are posted.
                    if (Pesos != 0)
                    {
                        // The origin is passed as the egress and the destination as the ingress,
                        // so the origin gets -Pesos and the destination +Pesos; both carry type
                        // 200 and document type 101 (pesos).
                        RegistrarMovimiento(dblTranAux, 200, (int)E_Operaciones.Efectivo, 0, DateTime.Today, Pesos, false, CajaRegistroIdOrigen);
                        RegistrarMovimiento(dblTranAux, 200, (int)E_Operaciones.Efectivo, 0, DateTime.Today, Pesos, true, CajaRegistroIdDestino);
                    }
                }
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Posts a counter-entry row into MovimientosEntreCajas for a voided voucher; the amount
        /// and ids are concatenated into the SQL as text.
        /// </summary>
        public void GenerarContraAsiento(double CajaRegistroIdOrigen, double CajaRegistroIdDestino, int ComprobanteTipo, double ComprobanteId, double curImporte)
        {
            string strSql;
            double dblTranId;

            // The id of the first argument goes into ingresacajaregistroid and that of the second
            // into egresocajaregistroid. A decimal comma in the amount is changed to a point so
            // SQLite reads it as a single number; for example, 1250,5 becomes 1250.5.
            strSql = "Insert INTO MovimientosEntreCajas (ingresacajaregistroid,egresocajaregistroid,fecharegistro,importe,comprobantetipo,comprobanteid) values (" + CajaRegistroIdOrigen + "," + CajaRegistroIdDestino + ",'" + DateTime.Now + "'," + curImporte.ToString().Replace(",", ".") + "," + ComprobanteTipo + "," + ComprobanteId + ")";

            objBD.SQLExecuteLite(strSql);
            dblTranId = objBD.SQLLiteExecutetoInt("Select last_insert_rowid() ");
            strSql = "select * from cajamovimientos where comprobantetipo= " + ComprobanteTipo + " and comprobanteid= " + ComprobanteId + " and cajaregistroid = " + (ComprobanteTipo == E_Comprobantes.Cobro ? CajaRegistroIdOrigen : CajaRegistroIdDestino);

        }

        /// <summary>
        /// Voids the movements of a voucher. Type 20 can post a counter-entry when its register is
        /// already closed, types 30 and 210 can post one per affected register, and type 200 checks
        /// whether any document has been transferred on again; then the movements are marked voided.
        /// </summary>
        public void AnularMovimiento(double ComprobanteId, int ComprobanteTipo)
        {
            string sSql;
            double dblCajaRegistroId = 0;
            int intDocumentoTipo = 0;
            double dblDocumentoId = 0;
            int intCantMovimientos = 0;
            if (ComprobanteTipo == 200)
            {
                sSql = "select comprobantetipo from movimientosentrecajas where id= @ComprobanteId";
            }
            // A Cobro reads all its rows except type 180. A transfer reads only its positive rows,
            // that is, the ingress side in the destination session, together with their Id. Any
            // other type reads every row with Id and importe.
            if (ComprobanteTipo == E_Comprobantes.Cobro)
            {
                sSql = "SELECT CajaRegistroId, documentotipo, DocumentoId,importe From CajaMovimientos  \r\n                     WHERE Borrado = 0 AND comprobantetipo <> 180 and  ComprobanteId = " + ComprobanteId + " and ComprobanteTipo = " + ComprobanteTipo;

            }
            else
            {
                if (ComprobanteTipo == 200)
                {
                    sSql = "SELECT Id, CajaRegistroId, documentotipo, DocumentoId From CajaMovimientos WHERE Borrado = 0 AND \r\n                     ComprobanteId = " + ComprobanteId + " and ComprobanteTipo = " + ComprobanteTipo + " and importe > 0 ";

                }
                else
                {
                    sSql = "SELECT CajaRegistroId,Id, documentotipo, DocumentoId,importe From CajaMovimientos  \r\n                     WHERE Borrado = 0 AND  ComprobanteId = " + ComprobanteId + " and ComprobanteTipo = " + ComprobanteTipo;

                }
            }

            int intCantRegistrosLeidos1 = 0;

            DataTable dtMovimiento = objBD.GetDTLite(sSql);
            DataRow[] drFil1 = dtMovimiento.Select(null, null, DataViewRowState.CurrentRows);
            if (drFil1.Length > 0)
            {
                intCantRegistrosLeidos1 = drFil1.Length;
                // Each pass overwrites the values, so the session, document type and document id
                // of the last row read are the ones used by the type 30/210 grouping and the
                // counter-entries.
                foreach (DataRow drM1 in dtMovimiento.Rows)
                {
                    dblCajaRegistroId = Convert.ToDouble(drM1["CajaRegistroId"]);
                    intDocumentoTipo = Convert.ToInt32(drM1["DocumentoTipo"]);
                    dblDocumentoId = Convert.ToDouble(drM1["DocumentoId"]);
                }
            }
            if (ComprobanteTipo == E_Comprobantes.Cobro)
            {
                double dblCajaRegistroId2 = 0;
                double dblImporte2 = 0;
                // For each third-party cheque (document type 110) received in this cobro, this
                // takes that cheque's latest non-deleted movement anywhere, which shows the
                // session it now sits in and whether it went in or out.
                sSql = "select cajaregistroid, importe from cajamovimientos  where id in ( SELECT max(id) from CajaMovimientos  where borrado= 0  AND DocumentoTipo = 110 and DocumentoId in (SELECT DocumentoId From CajaMovimientos Where Borrado = 0 And  ComprobanteId = " + ComprobanteId + " And ComprobanteTipo = 20 AND DocumentoTipo = 110) group by documentotipo, documentoid )";
                using (var dr2 = objBD.GetDRLite(sSql))
                {
                    if (dr2.Read())
                    {

                        dblCajaRegistroId2 = Convert.ToDouble(dr2["CajaRegistroId"]);
                        // All cheques must now sit in one session, and none may have left it: a
                        // negative amount means its latest movement was an egress. The amounts are
                        // summed; for example, cheques of 300 and 200 both last entered session
                        // 12, giving 500.
                        do
                        {
                            if (Convert.ToDouble(dr2["CajaRegistroId"]) != dblCajaRegistroId2)
                                throw new System.ArgumentException("Todos los Cheques, Pagares, Retenciones de este Cobro deben estar en la misma Caja!");
                            if (Convert.ToDouble(dr2["Importe"]) < 0)
                            {
                                throw new System.ArgumentException("Existen Documentos que no estan en caja");
                            }
                            dblImporte2 = dblImporte2 + Convert.ToDouble(dr2["Importe"]);
                        } while (dr2.Read());

                        // This is compared with the first row read for the cobro. A counter-entry
                        // is posted only when the cheques have moved to another session.
                        if (dblCajaRegistroId2 != Convert.ToDouble(dtMovimiento.Rows[0]["CajaRegistroId"]))
                        {
                            GenerarContraAsiento(dblCajaRegistroId2, dblCajaRegistroId, intDocumentoTipo, ComprobanteId, dblImporte2);
                        }
                    }
                    else
                    {
                        // When the cobro has no cheques, the total of all its rows is
                        // counter-entered only if its session is already closed. For example, a
                        // cobro of 800 in closed session 15 gives an entry with ingress 15, egress
                        // at register 1's open session, and 800.
                        if (intCantRegistrosLeidos1 > 0)
                        {
                            double dblCajaRegistroId0 = dblCajaRegistroId;
                            double curImporte0 = 0;
                            // Day and month are both 01, so the sentinel parses to the same date
                            // under day-first and month-first cultures.
                            DateTime datFecha0 = System.Convert.ToDateTime("01/01/1900");
                            foreach (DataRow drM0 in dtMovimiento.Rows)
                            {
                                curImporte0 = curImporte0 + Convert.ToDouble(drM0["Importe"]);
                            }
                            string strSql = "Select fechacierre from cajaregistro  where id=" + dblCajaRegistroId0;
                            DataTable dtCaja = objBD.GetDTLite(strSql);

                            DataRow[] drCaja = dtCaja.Select(null, null, DataViewRowState.CurrentRows);
                            if (drCaja.Length > 0)
                            {
                                foreach (DataRow drM in dtCaja.Rows)
                                {
                                    datFecha0 = Convert.ToDateTime(drM["fechacierre"]);

                                }
                            }

                            double CajaDestino = 0;
                            // The counterpart is the open session of register 1; if there is none,
                            // CajaDestino stays 0.
                            strSql = "Select id from cajaregistro  where cajaid=1 and fechacierre='01/01/1900'";
                            DataTable dtCajaDestino = objBD.GetDTLite(strSql);

                            DataRow[] drCajaDestino = dtCajaDestino.Select(null, null, DataViewRowState.CurrentRows);
                            if (drCajaDestino.Length > 0)
                            {
                                foreach (DataRow drM in dtCajaDestino.Rows)
                                {
                                    CajaDestino = Convert.ToDouble(drM["Id"]);

                                }
                            }
                            if (datFecha0 != Convert.ToDateTime("01/01/1900"))
                            {
                                GenerarContraAsiento(dblCajaRegistroId0, CajaDestino, ComprobanteTipo, ComprobanteId, curImporte0);
                            }
                        }
                    }
                }

            }
            else
            {
                double dblCajaRegistroIdDestino = 0;
                if (ComprobanteTipo == 200)
                {
                    // For every cheque, pagaré or similar document (types 110, 130, 150, 151, 152)
                    // in the transfer, this finds its latest non-deleted movement. printf pads
                    // type and id to fixed widths, so each pair compares as one string key; for
                    // example, type 110 and id 57 give '  110' followed by '          57'.
                    sSql = "SELECT max(id) as id, documentotipo , documentoid  from CajaMovimientos where borrado= 0  and printf('%5d', DocumentoTipo)||printf('%12d', DocumentoId) in (SELECT printf('%5d', DocumentoTipo)||printf('%12d', DocumentoId) From CajaMovimientos  WHERE Borrado = 0 AND  ComprobanteId = " + ComprobanteId + " and ComprobanteTipo = 200 AND DocumentoTipo IN ( 110,130,150,151,152 )) group by documentotipo, documentoid";
                    DataTable dt1 = objBD.GetDTLite(sSql);
                    foreach (DataRow dr1 in dt1.Rows)
                    {
                        // The latest movement must be this transfer's own ingress row. For
                        // example, a cheque taken in by row 90 and sent on later by row 95 has a
                        // latest id of 95, which differs from 90, so the void is refused.
                        DataRow[] drAux = dtMovimiento.Select("Documentotipo = " + dr1["DocumentoTipo"] + " and documentoid = " + dr1["DocumentoId"]);
                        if ((drAux.Length == 0))
                        {
                            throw new System.ArgumentException("Algunos de los Cheques, Pagares o Retenciones de esta Transferencia de Caja han sido ReTransferidos nuevamente!");
                        }
                        if (Convert.ToDouble(drAux[0]["id"]) != Convert.ToDouble(dr1["id"]))
                        {
                            throw new System.ArgumentException("Algunos de los Cheques, Pagares o Retenciones de esta Transferencia de Caja han sido ReTransferidos nuevamente!");
                        }
                    }

                }



                else
                {
                    if (ComprobanteTipo == 30 || ComprobanteTipo == 210)
                    {
                        if (ComprobanteTipo == 30)
                        {
                            // Before type 30 is voided, this checks its own-bank movements
                            // (document type 120); any that are already reconciled block the void
                            // with an exception, before any row is marked as deleted.
                            DataRow[] drPropios = dtMovimiento.Select("documentotipo=120");
                            if (drPropios.Length > 0)
                            {
                                sSql = "select count(id) from bancosmovimientos where ImporteConciliado<>0 And Id in\r\n                         (select documentoid from cajamovimientos where comprobantetipo=30\r\n                         and comprobanteid =" + ComprobanteId + " and documentotipo=120) ";
                                DataTable dt = objBD.GetDTLite(sSql);
                                foreach (DataRow dr in dt.Rows)
                                {
                                    if (Convert.ToInt32(dr[0]) != 0)
                                    {
                                        throw new System.ArgumentException("El Pago Involucra Cheques Propios Conciliados, No Se Puede Anular El Pago");
                                    }
                                }
                            }
                        }
                        // The rows are split into the last-read session and all the other sessions
                        // together, which gives one pass when every row shares a session and two
                        // passes otherwise.
                        if (drFil1.Length > 0)
                        {
                            int intCantRegistrosLeidos = drFil1.Length;
                            DataRow[] drFil2;
                            int intCantMovPrinc;
                            double dblCajaRegistroIdPrinc = 0;
                            drFil2 = dtMovimiento.Select("cajaregistroid = " + dblCajaRegistroId);
                            if (drFil2.Length == intCantRegistrosLeidos)
                            {
                                intCantMovPrinc = 1;
                            }
                            else
                            {
                                intCantMovPrinc = 2;
                            }
                            intCantMovimientos = 0;
                            for (intCantMovimientos = 1; intCantMovimientos <= intCantMovPrinc; intCantMovimientos++)
                            {
                                double curImporte = 0;
                                // The first pass takes the rows of the last register read, the
                                // second the rows of the other register.
                                if (intCantMovimientos == 2)
                                    drFil2 = dtMovimiento.Select("cajaregistroid <> " + dblCajaRegistroId);
                                foreach (DataRow drMovDistinto in drFil2)
                                {
                                    dblCajaRegistroIdPrinc = Convert.ToDouble(drMovDistinto["CajaRegistroId"]);
                                    // Own-bank movements (type 120) are left out of the amount
                                    // that is counter-entered.
                                    if (Convert.ToInt32(drMovDistinto["DocumentoTipo"]) != 120)
                                    {
                                        curImporte = curImporte + Convert.ToDouble(drMovDistinto["Importe"]);
                                    }
                                }
                                // In the second pass, dblCajaRegistroIdPrinc holds the session of
                                // the last row in that group, so only that session's closing date
                                // is checked.
                                DataTable dtCajaRegistro = objBD.GetDTLite("Select fechacierre from cajaregistro where id=" + dblCajaRegistroIdPrinc);
                                drFil1 = dtCajaRegistro.Select(null, null, DataViewRowState.CurrentRows);
                                DateTime datFechaCierre = System.Convert.ToDateTime("01/01/1900");
                                foreach (DataRow drFC in dtCajaRegistro.Rows)
                                {
                                    datFechaCierre = Convert.ToDateTime(drFC["fechacierre"]);
                                }
                                // Nothing is posted when the session is still open, when it is not
                                // found (the sentinel stays in place), or when the group's sum is
                                // 0.
                                if (!(datFechaCierre == System.Convert.ToDateTime("01/01/1900") || curImporte == 0))
                                {
                                    dtCajaRegistro = objBD.GetDTLite("Select id from cajaregistro where cajaid=1 and fechacierre='01/01/1900'");
                                    drFil1 = dtCajaRegistro.Select(null, null, DataViewRowState.CurrentRows);
                                    foreach (DataRow drD in dtCajaRegistro.Rows)
                                    {
                                        dblCajaRegistroIdDestino = Convert.ToDouble(drD["Id"]);
                                    }
                                    // The sign is reversed. For example, a group summing -400 in
                                    // closed session 8 gives an entry of 400 with ingress at
                                    // register 1's open session and egress at 8.
                                    GenerarContraAsiento(dblCajaRegistroIdDestino, dblCajaRegistroIdPrinc, ComprobanteTipo, ComprobanteId, curImporte * -1);
                                }
                            }
                        }
                    }
                }
            }
            // Once the checks and counter-entries of its type are done, every movement of the
            // voucher is marked borrado = 1 instead of being deleted, so queries filtering
            // Borrado = 0 stop seeing them.
            using (var objConn = D_GeneralBD.CreateConnectionLite())
            {
                objConn.Open();
                using (var cmd = new SQLiteCommand())
                {
                    cmd.Connection = objConn;
                    sSql = "Update  CajaMovimientos SET  borrado = 1   WHERE ComprobanteId = " + ComprobanteId + " and ComprobanteTipo = " + ComprobanteTipo;
                    cmd.CommandText = sSql;
                    cmd.ExecuteNonQuery();
                }
            }
        }

    }
}
