/*
 * Reads and writes client current-account rows in the CuentaCorrienteClientes table of a SQLite
 * database, each method on a connection of its own. Registrar updates the non-deleted row for a
 * document type and id and inserts one when the update changes nothing, while Registrar2 inserts
 * without looking. GetDeudas lists the client's rows that still carry a balance, joined to their
 * sale, price list or payment, and is what N_Cobros.CambioDeudasLP loads as its debt table.
 * GetCtaCte builds a statement with a running balance, optionally bounded by dates.
 */
using System;
using System.Data.SQLite;
using Kiosco.Datos;
using Selnelio.Datos;
using Selnelio.Entidades;

namespace Kiosco.Negocios
{
    public class N_CuentaCorrienteClientes
    {
        private D_Manager objBD = new D_Manager();
      
        public void Registrar(int pClienteId, DateTime pFechaRegistro, DateTime pFechaVencimiento, int pCompDocTipo, double pCompDocId, double pDebe, double pHaber, double pSaldoPago)
        {
            string strSQL = "";
            int intResult = 0;

            try
            {
                // Only document types up to 5 are written; any higher type returns without
                // touching the table or raising an error.
                if (pCompDocTipo <= 5)
                {
                    // Matches every non-deleted row with this type and id, so several such rows
                    // would all take the new values.
                    strSQL = @"Update CuentaCorrienteClientes set ClienteId = @pClienteId, 
                FechaRegistro = @pFechaRegistro, 
                FechaVencimiento = @pFechaVencimiento, 
                Debe = @pDebe, 
                Haber = @pHaber, 
                Saldo = @pSaldoPago
                WHERE borrado = 0 and COMPDOCTIPO = @pCompDocTipo AND COMPDOCID = @pCompDocId";

                    using (var cnn = D_GeneralBD.CreateConnectionLite())
                    {
                        cnn.Open();
                        using (var cmd = new System.Data.SQLite.SQLiteCommand())
                        {
                            cmd.Connection = cnn;
                            cmd.CommandText = strSQL;
                            cmd.Parameters.AddWithValue("@pClienteId", pClienteId);
                            // Both paths write the dates in UTC using the "u" sortable pattern,
                            // which has the form yyyy-MM-dd HH:mm:ssZ.
                            cmd.Parameters.AddWithValue("@pFechaRegistro", string.Format("{0:u}", pFechaRegistro.ToUniversalTime()));
                            cmd.Parameters.AddWithValue("@pFechaVencimiento", string.Format("{0:u}",pFechaVencimiento.ToUniversalTime()));
                            cmd.Parameters.AddWithValue("@pDebe", pDebe);
                            cmd.Parameters.AddWithValue("@pHaber", pHaber);
                            cmd.Parameters.AddWithValue("@pSaldoPago", pSaldoPago);
                            cmd.Parameters.AddWithValue("@pCompDocTipo", pCompDocTipo);
                            cmd.Parameters.AddWithValue("@pCompDocId", pCompDocId);
                                if (strSQL != "")
                                {
                                    intResult = cmd.ExecuteNonQuery();
                                }
                                // When no row matched, the same values are inserted as a new row.
                                if (intResult <= 0)
                                {
                                    strSQL = @"Insert Into CuentaCorrienteClientes (ClienteId,FechaRegistro,FechaVencimiento,CompDocTipo,CompDocId,Debe,Haber,Saldo) Values (@pClienteId,@pFechaRegistro,@pFechaVencimiento,@pCompDocTipo,@pCompDocId,@pDebe,@pHaber,@pSaldoPago)";
                                    cmd.CommandText = strSQL;
                                    cmd.Parameters.AddWithValue("@pClienteId", pClienteId);
                                    cmd.Parameters.AddWithValue("@pFechaRegistro", string.Format("{0:u}", pFechaRegistro.ToUniversalTime()));
                                    cmd.Parameters.AddWithValue("@pFechaVencimiento", string.Format("{0:u}", pFechaVencimiento.ToUniversalTime()));
                                    cmd.Parameters.AddWithValue("@pDebe", pDebe);
                                    cmd.Parameters.AddWithValue("@pHaber", pHaber);
                                    cmd.Parameters.AddWithValue("@pSaldoPago", pSaldoPago);
                                    cmd.Parameters.AddWithValue("@pCompDocTipo", pCompDocTipo);
                                    cmd.Parameters.AddWithValue("@pCompDocId", pCompDocId);
                                    cmd.ExecuteNonQuery();
                                }
                            }
                        }
                    }
            }
            catch (Exception ex)
            {
                // The original exception is kept as the inner exception.
                throw new ArgumentException("Error al registrar la grabacion.", ex);
            }
        }
        public void Registrar2(int pClienteId, DateTime pFechaRegistro, DateTime pFechaVencimiento, int pCompDocTipo, double pCompDocId, double pDebe, double pHaber, double pSaldoPago)
        {
            string strSQL = "";

            try
            {
                using (var cnn = D_GeneralBD.CreateConnectionLite())
                {
                    cnn.Open();
                    using (var cmd = new System.Data.SQLite.SQLiteCommand())
                    {
                        // Adds a row even when one exists for the same type and id. The dates are
                        // passed as DateTime values, without the UTC "u" text Registrar writes.
                        strSQL = "Insert Into CuentaCorrienteClientes (ClienteId,FechaRegistro,FechaVencimiento,CompDocTipo,CompDocId,Debe,Haber,Saldo) Values (@pClienteId,@pFechaRegistro,@pFechaVencimiento,@pCompDocTipo,@pCompDocId,@pDebe,@pHaber,@pSaldoPago)";
                        cmd.CommandText = strSQL;
                        cmd.Connection = cnn;
                        cmd.Parameters.AddWithValue("@pClienteId", pClienteId);
                        cmd.Parameters.AddWithValue("@pFechaRegistro", pFechaRegistro);
                        cmd.Parameters.AddWithValue("@pFechaVencimiento", pFechaVencimiento);
                        cmd.Parameters.AddWithValue("@pDebe", pDebe);
                        cmd.Parameters.AddWithValue("@pHaber", pHaber);
                        cmd.Parameters.AddWithValue("@pSaldoPago", pSaldoPago);
                        cmd.Parameters.AddWithValue("@pCompDocTipo", pCompDocTipo);
                        cmd.Parameters.AddWithValue("@pCompDocId", pCompDocId);
                        cmd.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception ex)
            {
                throw new ArgumentException("Error al registrar la grabacion.", ex);
            }
        }
        /// <summary>
        /// Returns the client's non-deleted ledger rows whose Saldo is not zero. Sales and price
        /// lists join only for CompDocTipo below 10, and payments only for CompDocTipo 20. Numero
        /// falls back from the sale number to the payment number, then to 0. Payment rows stay only
        /// when their FechaBorrado is null or equals the placeholder value the query compares
        /// against.
        /// </summary>
        public System.Data.DataTable GetDeudas(int pClienteId)
        {
            string strSQL;
            E_Clientes oListaE = new E_Clientes();
            N_CLientes oLNeg = new N_CLientes();

            oListaE = oLNeg.GetOne(pClienteId);
            foreach (E_Cliente oItemE in oListaE)
            {
            }
            // Importe is Debe minus Haber, while Saldo is the stored balance N_Cobros sums. For
            // types of 10 and above the sale and price-list columns come back null, and
            // MontoExento falls back to 0.
            strSQL = @"SELECT CCC.FechaRegistro AS Fecha, Dt.Abreviacion AS Comprobante, coalesce(V.Numero, coalesce(cob.Numero, 0)) AS Numero, CCC.Saldo, 
                                  CCC.Debe - CCC.Haber AS Importe, CCC.FechaVencimiento AS Vencimiento, CCC.Id, CCC.CompDocTipo, CCC.CompDocId, CCC.Debe, CCC.Haber, Lp.Id AS ListaPrecioId, 
                                  Lp.Abreviacion AS LPAbreviacion, Lp.AgruparResumen, Lp.CondicionPropiaTablaFicha AS CondicionLista, coalesce(V.MontoExento, 0.0) AS MontoExento, CCC.ClienteId, 
                                  CCC.Cuota
            FROM         CuentaCorrienteClientes CCC LEFT OUTER JOIN
                                  VentasPedidos V ON CCC.CompDocId = V.Id AND CCC.CompDocTipo < 10 
            LEFT OUTER JOIN ComprobantesDocumentos Dt ON CCC.CompDocTipo = Dt.Id 
            LEFT OUTER JOIN ListasPrecio Lp ON V.ListaPrecioId = Lp.Id AND CCC.CompDocTipo < 10 
            LEFT OUTER JOIN Cobros cob ON CCC.CompDocId = cob.Id AND CCC.CompDocTipo = 20
            WHERE (borrado=0) and  (CCC.Saldo <> 0) AND ((cob.FechaBorrado  is null) or (cob.fechaborrado='01/01/1900'))
                        and ccc.clienteid=" + pClienteId;
            // GetDTLite runs the text as built, with the client id concatenated as an integer.
            return this.objBD.GetDTLite(strSQL);
        }
        /// <summary>
        /// Each row's SALDO is the running sum of debe minus haber over the client's non-deleted
        /// rows with an id up to its own, so the running balance follows id order. Haber may hold a
        /// comma decimal, which is replaced before rounding. For example, debe 100 followed by
        /// haber "40,5" gives 100, then 59.5. Rows appear only when a clientes row with the
        /// client's id exists. desde and hasta bound the registration date, both days included;
        /// an empty bound adds no condition, and the running balance still counts earlier rows.
        /// </summary>
        public System.Data.DataTable GetCtaCte(int ClienteId, string desde, string hasta)
        {
            string strSQL = "";


            // The subquery repeats the client and borrado filters of the outer query, so other
            // clients' rows and deleted rows are left out of each SALDO.
            strSQL =@"SELECT strftime('%d-%m-%Y',ccc.FECHAregistro) as Fecha, Dt.Abreviacion AS Comprobante, coalesce(V.Numero, coalesce(cob.Numero, 0)) AS Numero  ,round(ccc.DEBE,2) as DEBE,round(replace(haber,',','.'),2) AS HABER ,
            (select round(sum(debe-replace(haber,',','.')),2)from cuentacorrienteclientes  where cuentacorrienteclientes .id<= ccc.ID  and cuentacorrienteclientes.borrado=0 
            and cuentacorrienteclientes.clienteid=" + ClienteId + " )as 'SALDO' FROM cuentacorrienteclientes ccc LEFT OUTER JOIN ComprobantesDocumentos Dt ON CCC.CompDocTipo = Dt.Id left join clientes c on c.id=ccc.clienteid  left join ventaspedidos v on ccc.compdocid=v.id and ccc.compdoctipo<10 left join cobros cob on ccc.compdocid=cob.id and ccc.compdoctipo=20 where ccc.borrado=0 and c.id="+ClienteId;
            // date() yields yyyy-MM-dd text, so the bounds are passed in that same form, whose
            // text order is date order.
            if (desde != "")
                strSQL = strSQL + " and date(ccc.FechaRegistro) >= @desde";
            if (hasta != "")
                strSQL = strSQL + " and date(ccc.FechaRegistro) <= @hasta";

            // The adapter opens and closes the connection itself during Fill.
            var tabla = new System.Data.DataTable();
            using (var cnn = D_GeneralBD.CreateConnectionLite())
            using (var cmd = new SQLiteCommand(strSQL, cnn))
            using (var da = new SQLiteDataAdapter(cmd))
            {
                if (desde != "")
                    cmd.Parameters.AddWithValue("@desde", Convert.ToDateTime(desde).ToString("yyyy-MM-dd"));
                if (hasta != "")
                    cmd.Parameters.AddWithValue("@hasta", Convert.ToDateTime(hasta).ToString("yyyy-MM-dd"));
                da.Fill(tabla);
            }
            return tabla;
        }
    }
}
