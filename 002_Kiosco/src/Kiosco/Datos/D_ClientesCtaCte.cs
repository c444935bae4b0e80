/*
 * Maintains the customer current-account ledger in CuentaCorrienteClientes and its links to
 * payments in CobrosCuentaCorriente, sending SQL strings through D_Manager. Registrar writes one
 * ledger entry: for document types up to 5 it tries an update first and falls back to an insert.
 * ActualizarSaldos recomputes the balance of entries tied to a payment, records the payment itself
 * through Registrar, and may add a link row. AnularCobro adds linked payment amounts back onto the
 * entries' balances. Decimal numbers are written into the SQL after replacing "," with ".".
 */
using System;
using System.Data;

namespace Kiosco.Datos
{
    public class D_ClientesCtaCte
    {
        /// <summary>
        /// This field is shared across calls on the same instance and is used only by Registrar.
        /// AnularCobro and ActualizarSaldos declare local strSql variables that hide it.
        /// </summary>
        private string strSql = "";
        D_Manager objBD = new D_Manager();

        /// <summary>
        /// For each ledger entry linked to CobroId through a non-deleted CobrosCuentaCorriente row,
        /// the correlated subquery adds the link's importe back to the entry's saldo. For example,
        /// saldo 60 with importe 40 becomes 100.
        /// </summary>
        public void AnularCobro(double CobroId, bool blnCompleto)
        {
            string strSql = "";
            strSql = "Update cuentacorrienteClientes set saldo = (select ccc.saldo + CobCC.importe " +
                   "from cuentacorrienteClientes CCC inner join CobrosCuentaCorriente CobCC on CCC.id=Cobcc.CuentaCorrienteId where CobCC.CobroId = '" +
                   CobroId + "' and cobcc.borrado=0 and CCC.id=cuentacorrienteClientes.id) where id in(select ccc.id from cuentacorrienteClientes CCC inner join CobrosCuentaCorriente CobCC on CCC.id=Cobcc.CuentaCorrienteId where CobCC.CobroId = " + CobroId +
                   " and cobcc.borrado=0)";
            objBD.SQLExecuteLite(strSql);

            // When blnCompleto is true, the ledger entry of type 20 whose CompDocId is the payment
            // is also flagged Borrado = 1. The rows are kept, not deleted.
            if (blnCompleto)
                objBD.SQLExecuteLite(@"UPDATE CuentaCorrienteClientes Set Borrado = 1 WHERE CompDocTipo = 20  AND CompDocId = " + CobroId);
        }


        public void Registrar(int pClienteId, DateTime pFechaRegistro, DateTime pFechaVencimiento, int pCompDocTipo, double pCompDocId, double pDebe, double pHaber, double pSaldoPago)
        {
            //Como siempre inserta registros y necesita actualizar y registrar 
            //sin la necesidad de borrar registros, evalúa si existe el registro y 
            //entonces lo actualiza.

            int RetVal = 0;
            strSql = "";

            // For document types above 5, strSql stays "", no update runs, RetVal stays 0, and
            // execution always goes to the insert below.
            if (pCompDocTipo <= 5)
            {

                // The {0:u} pattern writes the date as "yyyy-MM-dd HH:mm:ss" followed by "Z",
                // without converting the time zone. Replace(",", ".") turns a culture's decimal
                // comma into a point, so 12,5 becomes 12.5 in the SQL.
                strSql =
                   "Update CuentaCorrienteClientes set " +
                   "ClienteId = " + pClienteId + ", " +
                   "FechaRegistro = '" + string.Format("{0:u}", pFechaRegistro) + "'" + ", " +
                   "FechaVencimiento = '" + string.Format("{0:u}", pFechaVencimiento) + "'" + ", " +
                   "Debe = " + pDebe.ToString().Replace(",", ".") + ", " +
                   "Haber = " + pHaber.ToString().Replace(",", ".") + ", " +
                   "Saldo = " + pSaldoPago.ToString().Replace(",", ".") + "  " +
                   "WHERE borrado = 0 and " +
                   "COMPDOCTIPO = " + pCompDocTipo + " AND " +
                   "COMPDOCID = " + pCompDocId;
            }

            RetVal = 0;
            if (strSql != "") RetVal = objBD.SQLLiteExecutetoInt(strSql);

            // When no update was attempted, or the update's result is zero or less, a new entry is
            // inserted with the same values. Debe, Haber and Saldo are inserted as quoted text.
            if (RetVal <= 0)
            {
                strSql = @"Insert Into CuentaCorrienteClientes " +
                "(ClienteId,FechaRegistro,FechaVencimiento,CompDocTipo,CompDocId,Debe,Haber,Saldo) " +
                "Values " +
                "(" + pClienteId + ",'" +
                string.Format("{0:u}", pFechaRegistro) + "','" +
                string.Format("{0:u}", pFechaVencimiento) + "'," + pCompDocTipo + "," + pCompDocId + ",'" + pDebe.ToString().Replace(",", ".") + "','" + pHaber.ToString().Replace(",", ".") + "','" + pSaldoPago.ToString().Replace(",", ".") + "')";

                objBD.SQLExecuteLite(strSql);
            }
        }

        /// <summary>
        /// Recomputes the balances of the entries covered by payment dblCobroId, then calls
        /// Registrar to record the payment entry. It may finally add a link row whose importe comes
        /// from Deuda and Saldo.
        /// </summary>
        public void ActualizarSaldos(double dblCobroId, double Saldo, int ClienteId, double Deuda, DateTime dteFechaVencimiento)
        {
            string strSql = "";
            double dblCuentaCorrienteId = 0.0;
            double dblSaldo = 0.0;
            double dblHaber = 0.0;

            //se actualiza el campo saldo en los comprobantes ligados a tal cobro.

            strSql = "select compdocid, haber,(saldo-importe) as Saldo " +
              "from cuentacorrienteClientes inner join CobrosCuentaCorriente  on cuentacorrienteClientes.id=CobrosCuentaCorriente.CuentaCorrienteId " +
               "where CobrosCuentaCorriente.CobroId = " + dblCobroId + " and ((saldo>=0 and debe-haber>=0)or (saldo<=0 and debe-haber<=0)) ";

            // This selects only entries linked to the payment whose saldo and debe-haber have the
            // same sign (or are zero). The Saldo column it returns is the entry's saldo minus the
            // linked importe.
            DataTable dtMayoresInvolucrados = objBD.GetDTLite(strSql);

            // Each pass overwrites dblSaldo, so after the loop it holds the rounded value of the
            // last row. When there are no rows, it keeps 0.0.
            foreach (DataRow dr in dtMayoresInvolucrados.Rows)
            {
                dblSaldo = System.Convert.ToDouble(dr["Saldo"]);
                dblSaldo = Math.Round(dblSaldo, 2);

                dblHaber = System.Convert.ToDouble(dr["haber"]);
                dblHaber = Math.Round(dblHaber, 2);

            }

            // That single value is written to every entry linked to the payment. For example, a
            // last row with saldo 100 and importe 40 sets each linked entry's saldo to 60.
            objBD.SQLExecuteLite("Update cuentacorrienteClientes set saldo = ('" + dblSaldo.ToString().Replace(",", ".") + "' ) where cuentacorrienteClientes.id in (select CuentaCorrienteId from CobrosCuentaCorriente where CobrosCuentaCorriente.CobroId = " + dblCobroId + " ) ");


            // Negative Saldo with Deuda 0 keeps Saldo and uses dteFechaVencimiento as the due
            // date, unless it equals the date compared here, in which case the current time is
            // used. Any other non-negative Saldo records a saldo of 0. Negative Saldo with
            // non-zero Deuda keeps Saldo, with both dates set to now.
            if (Saldo < 0 && Deuda == 0)
            {
                Registrar(ClienteId, DateTime.Now, dteFechaVencimiento == System.Convert.ToDateTime("01/01/1900") ? DateTime.Now : dteFechaVencimiento, E_Comprobantes.Cobro, dblCobroId, 0.0, Deuda, Saldo);
            }
            else if (Saldo >= 0 || Deuda == 0)
            {
                Registrar(ClienteId, DateTime.Now, DateTime.Now, E_Comprobantes.Cobro, dblCobroId, 0, Deuda, 0);
            }
            else
            {
                Registrar(ClienteId, DateTime.Now, DateTime.Now, E_Comprobantes.Cobro, dblCobroId, 0.0, Deuda, Saldo);
            }


            // dblCuentaCorrienteId comes from the last type-20 entry found, or stays 0 when none
            // is found. As an example of the importe, Saldo -30 with Deuda 100 gives -100 + 30 =
            // -70, and Saldo 20 with Deuda 50 gives -50.
            if (Deuda != -Saldo && Deuda != 0)
            {
                DataTable dtCuentaCorrienteOriginal = objBD.GetDTLite("select id from cuentacorrienteclientes where compdoctipo=20 and compdocid=" + dblCobroId);

                foreach (DataRow dr in dtCuentaCorrienteOriginal.Rows)
                {
                    dblCuentaCorrienteId = System.Convert.ToDouble(dr["Id"]);

                }

                string StrCobroFinal = "insert into CobrosCuentaCorriente (Cobroid, CuentaCorrienteId, Importe) values ( " + dblCobroId + ", " + dblCuentaCorrienteId + ",'" + (Saldo >= 0 ? -Deuda : -Deuda - Saldo).ToString().Replace(",", ".") + "')";


                objBD.SQLExecuteLite(StrCobroFinal);
            }
            else
            {
                // Here Saldo is negative and Deuda is 0, so the expression reduces to -Saldo. For
                // example, Saldo -30 inserts an importe of 30, written unquoted, unlike the quoted
                // value above.
                if (Saldo < 0 && Deuda == 0)
                {
                    DataTable dtCuentaCorrienteOriginal = objBD.GetDTLite("select id from cuentacorrienteclientes where compdoctipo=20 and compdocid=" + dblCobroId);

                    foreach (DataRow dr in dtCuentaCorrienteOriginal.Rows)
                    {
                        dblCuentaCorrienteId = System.Convert.ToDouble(dr["Id"]);

                    }


                    string StrCobroFinal = "insert into CobrosCuentaCorriente (Cobroid, CuentaCorrienteId, Importe) values ( " + dblCobroId + ", " + dblCuentaCorrienteId + "," + (Saldo >= 0 ? -Deuda : -Deuda - Saldo).ToString().Replace(",", ".") + ")";

                    objBD.SQLExecuteLite(StrCobroFinal);
                }
            }



        }
    }


}
