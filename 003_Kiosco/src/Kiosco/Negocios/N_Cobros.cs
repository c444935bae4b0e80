/*
 * Holds a customer payment in progress and checks it before saving it through D_Cobros. Its
 * working tables are static, so every instance shares them: CambioDeudasLP loads the client's open
 * ledger rows into mDTCtasCtes and gives each an unmarked row in mDTmarcadas, MarcarDesmarcarDeuda
 * toggles a mark, TotalaPagar sums the marked balances, CalcularSaldo subtracts the amounts paid,
 * and Save validates the resulting balance and writes. SetNew must shape mDT before Save fills it.
 * AgregarComprobante gathers vouchers in mDTCompIncluidos, which Finalizar sends on and then
 * empties, while AgregarChequeRecibido writes a received cheque straight to the database.
 */
using System;
using System.Data;
using Kiosco.Datos;
using Selnelio.Entidades;

namespace Kiosco.Negocios
{
    public class N_Cobros
    {
        /// <summary>
        /// Set only while Anular runs and put back to null after it.
        /// </summary>
        private D_Cobros oDatos;
        /// <summary>
        /// Null until CambioDeudasLP fills it; Save and TotalaPagar look rows up in it by id.
        /// </summary>
        public static DataTable mDTCtasCtes;
        /// <summary>
        /// One row per ledger id, with marca "X" when the debt is chosen and "" when not; rebuilt
        /// by CambioDeudasLP.
        /// </summary>
        public static DataTable mDTmarcadas = new DataTable();
        /// <summary>
        /// Holds the single header row that Save passes on; SetNew gives it its columns.
        /// </summary>
        public static DataTable mDT = new DataTable();
        public static DataTable mDTCompIncluidos = new DataTable();
        public static DataTable mDTCobros = new DataTable();
        /// <summary>
        /// Results of the latest Select, overwritten by most methods; Save reads rowMarcada after
        /// its loop has finished.
        /// </summary>
        public DataRow[] rowMarcada;
        public DataRow[] rowCtaCte;
        /// <summary>
        /// Sum of the marked balances, set by TotalaPagar and read by CalcularSaldo and Save.
        /// </summary>
        private double mdblDeudasAPagar;
        /// <summary>
        /// Amount still owed after the payment: positive when the payment falls short, negative
        /// when it exceeds the marked debts; set by CalcularSaldo.
        /// </summary>
        private double mdblSaldo;
        /// <summary>
        /// Payment amounts by kind; CalcularSaldo sets mdblPesos and mdblRetenciones from the
        /// E_Cobro it receives.
        /// </summary>
        private double mdblPesos;
        private double mdblDolares;
        private double mdblTickets;
        private double mdblPagares;
        private double mdblRetenciones;
        private double mdblCheques;
        private double mdblDepositos;
        private double mdblNcrNdb;
        private D_Manager objBD = new D_Manager();

        public void Inicializar()
        {
            // Reset drops rows and columns alike, so any vouchers added before are lost.
            mDTCompIncluidos.Reset();
            DataColumn dc = new DataColumn();
            dc.DataType = Type.GetType("System.Int32");
            dc.ColumnName = "ComprobanteTipo";
            mDTCompIncluidos.Columns.Add(dc);
            dc = new DataColumn();
            dc.DataType = Type.GetType("System.Double");
            dc.ColumnName = "ComprobanteId";
            mDTCompIncluidos.Columns.Add(dc);
            dc = new DataColumn();
            dc.DataType = Type.GetType("System.Double");
            dc.ColumnName = "Importe";
            mDTCompIncluidos.Columns.Add(dc);
        }
        public void AgregarComprobante(int pintComprobanteTipo, double pdblComprobante, double pcurImporte)
        {
            // The table is built on the first voucher only, so the vouchers added before stay.
            if (mDTCompIncluidos.Columns.Count == 0)
                this.Inicializar();
            DataRow dr = mDTCompIncluidos.NewRow();
            dr["ComprobanteTipo"] = pintComprobanteTipo;
            dr["ComprobanteId"] = pdblComprobante;
            dr["Importe"] = pcurImporte;
            mDTCompIncluidos.Rows.Add(dr);
        }
        /// <summary>
        /// Inserts one row per call over a connection of its own; any failure comes back as an
        /// ArgumentException carrying only the original message.
        /// </summary>
        public void AgregarChequeRecibido(double pintComprobanteTipo, double pdblComprobante, double pcurImporte, DateTime fecDeposito, DateTime fecEmision, string Concepto, string Nro, string Entidad)
        {
            string strSQL = "";

            try
            {
                using (var cnn = D_GeneralBD.CreateConnectionLite())
                {
                    cnn.Open();
                    using (var cmd = new System.Data.SQLite.SQLiteCommand())
                    {
                        cmd.Connection = cnn;
                        strSQL = "INSERT INTO ChequesRecibidos (ComprobanteTipo, Comprobante,Deposito,Emision, Concepto, Importe,  Nro, Entidad) \r\n                        VALUES (@ComprobanteTipo, @Comprobante,@Deposito,@Emision, @Concepto, @Importe,  @Nro, @Entidad)";
                        cmd.CommandText = strSQL;
                        cmd.Parameters.AddWithValue("@ComprobanteTipo", pintComprobanteTipo);
                        cmd.Parameters.AddWithValue("@Comprobante", pdblComprobante);
                        cmd.Parameters.AddWithValue("@Deposito", fecDeposito);
                        cmd.Parameters.AddWithValue("@Emision", fecEmision);
                        cmd.Parameters.AddWithValue("@Concepto", Concepto);
                        cmd.Parameters.AddWithValue("@Importe", pcurImporte);
                        cmd.Parameters.AddWithValue("@Nro", Nro);
                        cmd.Parameters.AddWithValue("@Entidad", Entidad);
                       
                        cmd.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception ex)
            {
                throw new ArgumentException(ex.Message);
            }
        }
        public void SetNew()
        {

            // Reset drops rows and columns; Save writes to these columns by name, so SetNew has to
            // run before it or those assignments throw.
            mDT.Reset();
            DataColumn dc = new DataColumn();
            dc.DataType = Type.GetType("System.Int32");
            dc.ColumnName = "id";
            mDT.Columns.Add(dc);
            dc = new DataColumn();
            dc.DataType = Type.GetType("System.Int32");
            dc.ColumnName = "ClienteId";
            mDT.Columns.Add(dc);
            dc = new DataColumn();
            dc.DataType = Type.GetType("System.Double");
            dc.ColumnName = "Saldo";
            mDT.Columns.Add(dc);
            dc = new DataColumn();
            dc.DataType = Type.GetType("System.String");
            dc.ColumnName = "FechaRegistro";
            mDT.Columns.Add(dc);
            dc = new DataColumn();
            dc.DataType = Type.GetType("System.String");
            dc.ColumnName = "FechaComprobante";
            mDT.Columns.Add(dc);
            dc = new DataColumn();
            dc.DataType = Type.GetType("System.String");
            dc.ColumnName = "Observaciones";
            mDT.Columns.Add(dc);
        }
        /// <summary>
        /// strDeudas lists debt ids, each followed by '|'. Returns true only in the negative-balance
        /// case, when a listed debt's Saldo is below mdblSaldo.
        /// </summary>
        public bool Save(int dejarsaldoindex, int CajaRegistroId, string strGrupo, string strDocumento, string strDeudas, DateTime dteFechaVencimiento, int intClienteId, string Observaciones, E_Cobro objCobro, DateTime FechaCobro)
        {
            bool blnDeudaMenorAlSaldo = false;
            double curImporteCobro = 0d;
            D_Cobros adapter = new D_Cobros();
            DataRow dr;
            string[] deudas;
            // A rounded balance of zero skips both checks and saves at once. A positive balance is
            // the unpaid part, which must stay on the listed debts: with debts 3 and 7 at 200 and
            // 300 and a balance of 150, the sum 500 exceeds 150 and the save goes on, while a
            // balance of 500 raises the cancel-the-debt error and 600 the mark-another-voucher
            // error.
            if (Math.Round(mdblSaldo, 2) > 0)
            {
                double dblsaldoscob = 0d;
                deudas = strDeudas.Split('|');
                // The last split piece is skipped because strDeudas ends with '|'. For example, "3|7|"
                // splits into "3", "7", "" and only 3 and 7 are read.
                for (int i = 0; i < deudas.Length - 1; i++)
                {
                    // An id found in neither table leaves an empty array, and the [0] access then
                    // throws.
                    rowCtaCte = mDTCtasCtes.Select("id = " + deudas[i]);
                    rowMarcada = mDTmarcadas.Select("id = " + deudas[i]);
                    dblsaldoscob += Convert.ToDouble(rowCtaCte[0]["Saldo"].ToString());
                }
                // rowMarcada still holds the row from the last loop pass, so only the last id in
                // strDeudas is checked for a mark.
                if (rowMarcada[0]["marca"].ToString() == "")
                {
                    throw new ArgumentException("¡Debe dejar el Saldo en una deuda seleccionada!");
                }
                
                if (Math.Round(dblsaldoscob, 2) < Math.Round(mdblSaldo, 2))
                {
                    throw new ArgumentException("¡El Saldo del Pago debe ser menor que el del Comprobante!, Marque otro Comprobante en donde dejar el Saldo...");
                }
                if (Math.Round(dblsaldoscob, 2) == Math.Round(mdblSaldo, 2))
                {
                    throw new ArgumentException("¡Debe Cancelar la Deuda!");
                }
            }
            else if (Math.Round(mdblSaldo, 2) < 0)
            {
                if (mdblSaldo == mdblDeudasAPagar - (mdblPesos + mdblDolares + mdblTickets + mdblPagares + mdblRetenciones + mdblCheques + mdblDepositos + mdblNcrNdb))
                {
                    // Only when no amount at all was given is each listed debt checked: every one
                    // must be marked, and any with a balance below the negative saldo sets the
                    // value returned.
                    if (mdblPesos + mdblDolares + mdblTickets + mdblPagares + mdblRetenciones + mdblCheques + mdblDepositos + mdblNcrNdb == 0)
                    {
                        deudas = strDeudas.Split('|');
                        for (int i = 0; i < deudas.Length - 1; i++)
                        {
                            rowCtaCte = mDTCtasCtes.Select("id = " + deudas[i]);
                            rowMarcada = mDTmarcadas.Select("id = " + deudas[i]);

                            if (Convert.ToDouble(rowCtaCte[0]["Saldo"]) < mdblSaldo)
                            {
                                blnDeudaMenorAlSaldo = true;
                            }

                            if (rowMarcada[0]["marca"].ToString() == "")
                            {
                                throw new ArgumentException("¡Debe dejar el Saldo en una deuda seleccionada!");
                            }
                        }
                    }
                }
                else
                {
                    throw new ArgumentException("¡Este Pago a Cuenta no es Valido!");
                }
            }
                // The cobro amount leaves out mdblNcrNdb. For example, 300 in pesos and 50 in
                // retentions give 350.
                curImporteCobro = Math.Round(mdblPesos + mdblDolares + mdblTickets + mdblPagares + mdblRetenciones + mdblCheques + mdblDepositos, 2);
                // Clearing keeps mDT at exactly one header row per save.
                if (mDT.Rows.Count > 0)
                {
                    mDT.Clear();
                }
                // Values go in as strings and the DataTable converts them to the column types
                // SetNew gave; the date columns are strings, so they keep DateTime.Now as text in
                // the current culture.
                dr = mDT.NewRow();
                dr["FechaComprobante"] = DateTime.Now.ToString();
                dr["FechaRegistro"] = DateTime.Now.ToString();
                dr["Saldo"] = this.mdblSaldo.ToString();
                dr["ClienteId"] = intClienteId.ToString();
                dr["Observaciones"] = Observaciones;
                mDT.Rows.Add(dr);
                // Hands the header, the ledger and mark tables, the balance and the totals to
                // D_Cobros.Save.
                adapter.Save(mDT,null, mDTCtasCtes, mDTmarcadas, mdblSaldo, mdblPesos, 0, 0, 0, curImporteCobro, CajaRegistroId, dteFechaVencimiento,0,objCobro,FechaCobro);

            return blnDeudaMenorAlSaldo;
            }

        public void Anular(double dblCobroId, bool blCompleto, bool blMismoCliente, bool blOtroCliente, int ClienteId)
        {
            try
            {
                // A new D_Cobros is made per call; the finally clears the field even when Anular
                // throws.
                this.oDatos = new D_Cobros();
                this.oDatos.Anular(dblCobroId, blCompleto, blMismoCliente, blOtroCliente, ClienteId);
            }
            finally
            {
                this.oDatos = null;
            }
        }
        private void IniciarCtasCtesMarcadas()
        {
            // Reset drops rows and columns before the id and marca columns are rebuilt.
            mDTmarcadas.Reset();
            DataColumn dc = new DataColumn();
            dc.DataType = Type.GetType("System.Int32");
            dc.ColumnName = "id";
            mDTmarcadas.Columns.Add(dc);
            dc = new DataColumn();
            dc.DataType = Type.GetType("System.String");
            dc.ColumnName = "marca";
            mDTmarcadas.Columns.Add(dc);
        }
        public DataTable CambioDeudasLP(double dblDeudasVencidas, double curDeudasAFecha, bool blnAgrupar, int ClienteId, bool BlnNcrHecha)
        {
            N_CuentaCorrienteClientes oDatosCta = new N_CuentaCorrienteClientes();
            // Replaces the shared ledger table with the client's current open rows.
            mDTCtasCtes = oDatosCta.GetDeudas(ClienteId);
            this.rowCtaCte = mDTCtasCtes.Select("", "", System.Data.DataViewRowState.CurrentRows);
            if (rowCtaCte.Length > 0)
            {
                // When BlnNcrHecha is true the earlier marks are kept, and TotalaPagar skips marks
                // whose ids are gone. With no debt rows, mDTmarcadas is also left as it was.
                if (!BlnNcrHecha)
                {
                    this.IniciarCtasCtesMarcadas();
                    for (int i = 0; i < rowCtaCte.Length; i++)
                    {
                        DataRow dr = mDTmarcadas.NewRow();
                        dr["id"] = Convert.ToInt32(rowCtaCte[i]["id"]);
                        dr["marca"] = "";
                        mDTmarcadas.Rows.Add(dr);
                    }
                }
                return mDTCtasCtes;
            }
            else
            {
                return mDTCtasCtes;
            }
        }
        public bool MarcarDesmarcarDeuda(long intCtaCteId)
        {
            bool blnMarcada = false;
            // Each matching row flips between "X" and ""; the result is the new state of the last
            // match, and false when no row has that id. For example, an unmarked id 7 becomes "X"
            // and returns true; a second call on it returns false.
            this.rowMarcada = mDTmarcadas.Select("id = " + intCtaCteId);
            for (int i = 0; i < this.rowMarcada.Length; i++)
            {
                if (this.rowMarcada[i]["marca"].ToString() == "X")
                {
                    this.rowMarcada[i]["marca"] = "";
                    blnMarcada = false;
                }
                else
                {
                    this.rowMarcada[i]["marca"] = "X";
                    blnMarcada = true;
                }
            }
            return blnMarcada;
        }
        /// <summary>
        /// Marks whose id is no longer in mDTCtasCtes are skipped.
        /// </summary>
        public double TotalaPagar()
        {
            // The total restarts at zero on each call. For example, ids 3 and 7 marked with
            // balances 200 and 300, and id 9 unmarked, give 500.
            mdblDeudasAPagar = 0;
            rowMarcada = mDTmarcadas.Select();
            for (int i = 0; i < rowMarcada.Length; i++)
            {
                rowCtaCte = mDTCtasCtes.Select("id = " + Convert.ToInt32(rowMarcada[i]["id"].ToString()));
                if (rowCtaCte.Length > 0 && rowMarcada[i]["marca"].ToString() == "X")
                    mdblDeudasAPagar += Convert.ToDouble(rowCtaCte[0]["Saldo"]);
            }
            return mdblDeudasAPagar;
        }
        public void Finalizar(int plngCliente, int pintUsuario, int plngCajaRegistro, double pdblImporteCobro, double pdblSaldo, DateTime FechaRegistro, DateTime FechaComprobante)
        {
            D_Cobros adapter = new D_Cobros();
            // Passes the comprobantes collected by AgregarComprobante; once paid, the next payment
            // starts with none.
            adapter.Finalizar(mDTCompIncluidos, plngCliente, pintUsuario, plngCajaRegistro, pdblImporteCobro, pdblSaldo, FechaRegistro, FechaComprobante);
            mDTCompIncluidos.Clear();
        }
        public double CalcularSaldo(E_Cobro objCobro)
        {
            // Needs TotalaPagar first. With debts of 500, 300 in pesos, 50 in percepciones and the
            // other amounts at 0, the balance is 150, the value Save later checks.
            mdblPesos = objCobro.Pesos;
            mdblRetenciones = objCobro.Percepciones;
            mdblSaldo = mdblDeudasAPagar - (mdblPesos + mdblDolares + mdblTickets + mdblPagares + mdblRetenciones + mdblCheques + mdblDepositos + mdblNcrNdb);
            return mdblSaldo;
        }
        public System.Data.DataTable GetRecibos(int pClienteId, string pFechaBorrado, string pFechaComprobante)
        {
            D_Cobros oCob = new D_Cobros();
            return oCob.GetRecibos(pClienteId, pFechaBorrado, pFechaComprobante);
        }


    }
}
