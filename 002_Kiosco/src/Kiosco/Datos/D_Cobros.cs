/*
 * Records and annuls customer receipts in a SQLite database. Finalizar turns a list of selected
 * documents into a one-row receipt table plus the ledger entries those documents point to, then
 * hands everything to Save. Save inserts the Cobros row, numbers it with its own id, registers
 * cash movements, links the ledger entries through SaveCobrosCtasCtes and finally updates customer
 * balances. Anular reverses a receipt in up to three independent ways chosen by its flags, and
 * GetRecibos reads a customer's receipts back with totals summed from their cash movements.
 * String-built statements go through the shared D_Manager instance, and parameterized ones open
 * their own connections.
 */
using System;
using System.Data;
using System.Data.SQLite;
using System.Linq;




namespace Kiosco.Datos
{
    public class D_Cobros
    {
        #region Miembros

        /// <summary>
        /// Shared helper for the string-built statements in Anular, Finalizar and Save; the
        /// parameterized statements open their own SQLite connections instead.
        /// </summary>
        D_Manager objBD = new D_Manager();
        /// <summary>
        /// Holds the statement text Anular builds; Save and SaveCobrosCtasCtes declare locals with
        /// the same name that hide this field.
        /// </summary>
        private string strSql;





        /// <summary>
        /// The three flags are checked in separate ifs, so any combination runs, in the order full
        /// annulment, same-customer release, customer change; with all three false nothing is
        /// changed. ClienteId is read only by the customer-change branch.
        /// </summary>
        public void Anular(double dblCobroId, bool blnCompleto, bool blnMismoCliente, bool blnOtroCliente, int ClienteId)
        {
            // Full annulment stamps the receipt as deleted first, then flags its ledger entries,
            // reverses its cash movements and flags its ledger links, in that order.
            if (blnCompleto)
            {
                // The subquery yields the receipt id only while the receipt's FechaBorrado still
                // holds '01/01/1900' and no non-deleted CobrosCuentaCorriente row from another
                // receipt points at its type 20 ledger entry; otherwise the UPDATE matches
                // nothing.
                strSql = "UPDATE COBROS set FechaBorrado = date() WHERE ID IN" +
                        "(SELECT c.ID " +
                        "FROM CuentaCorrienteClientes CCC " +
                        "inner join cobros c  " +
                        "on CCC.CompDocId = c.id " +
                        "and CCC.CompDocTipo = 20 " +
                        "where c.Fechaborrado = '01/01/1900' " +
                        "and (SELECT COUNT(*) FROM COBROSCUENTACORRIENTE cobcc WHERE borrado=0 AND cobcc.cuentacorrienteid=ccc.id and cobcc.cobroid<>c.id)=0 " +
                        "and c.id = " + dblCobroId + ")";

                var Count = objBD.SQLLiteExecutetoInt(strSql);
                // A result of 0 stops the annulment before any ledger row, cash movement or link
                // is touched, so a receipt already stamped, or one whose entry another receipt has
                // linked, stays as it is.
                if (Count == 0)
                {
                    throw new ArgumentException("Recibo involucrado en Cobro Posterior (o Anulado)");
                }


                // The subquery resolves to this receipt's own id, so only its type 20 ledger rows
                // are flagged borrado.
                strSql = "Update CuentaCorrienteClientes set borrado=1 where CompDocTipo=20 and " +
                        "CompDocId in(select CompDocId  " +
                        "from CuentaCorrienteClientes CCC INNER JOIN Cobros Cob ON " +
                        "CCC.CompDocId = Cob.Id where CCC.CompDocTipo = 20 and Cob.Id = " + dblCobroId + ")";

                objBD.SQLExecuteLite(strSql);
                D_CajaMovimientos objCajaMovBD = new D_CajaMovimientos();
                // Reverses the cash movements recorded for this receipt under
                // E_Comprobantes.Cobro.
                objCajaMovBD.AnularMovimiento(dblCobroId, E_Comprobantes.Cobro);
                objCajaMovBD = null;
                D_ClientesCtaCte objClientesCtaCteBD = new D_ClientesCtaCte();
                objClientesCtaCteBD.AnularCobro(dblCobroId, true);
                objClientesCtaCteBD = null;

                // Flags every link row this receipt created, whichever ledger entries they point
                // at.
                objBD.SQLExecuteLite("Update CobrosCuentaCorriente set Borrado = 1 where CobroId = " + dblCobroId);

            }

            // Same-customer branch: calls AnularCobro with false and flags the receipt's links,
            // without stamping FechaBorrado or touching cash movements.
            if (blnMismoCliente)
            {
                D_ClientesCtaCte objClientesCtaCteBD = new D_ClientesCtaCte();
                objClientesCtaCteBD.AnularCobro(dblCobroId, false);
                objClientesCtaCteBD = null;
                objBD.SQLExecuteLite("Update CobrosCuentaCorriente set Borrado = 1 where CobroId = " + dblCobroId);

            }
            // Customer-change branch: releases the links as the same-customer branch does, then
            // moves the receipt and its type 20 ledger row to ClienteId and recomputes their
            // balances.
            if (blnOtroCliente)
            {
                D_ClientesCtaCte objClientesCtaCteBD = new D_ClientesCtaCte();
                objClientesCtaCteBD.AnularCobro(dblCobroId, false);
                objBD.SQLExecuteLite("Update CobrosCuentaCorriente set Borrado = 1 where CobroId = " + dblCobroId);

                // Two UPDATE statements in one string, both keyed by the receipt id.
                var sqlCambioDato = "update cobros set clienteid= " + ClienteId + " where id= " + dblCobroId +
                    ";  update cuentacorrienteclientes set clienteid= " + ClienteId +
                " where compdoctipo=20 and compdocid= " + dblCobroId;
                objBD.SQLExecuteLite(sqlCambioDato);


                // Recomputes the ledger row's saldo as debe minus haber; for example, debe 0 and
                // haber 500 give -500. This must run before the next statement, which copies that
                // saldo onto Cobros.
                objBD.SQLExecuteLite("Update cuentacorrienteClientes as CCC set saldo = ccc.debe - ccc.haber where ccc.compdoctipo=20 and compdocid= " + dblCobroId);
                // Uses the UPDATE ... FROM form to copy the recomputed saldo from the matching
                // type 20 ledger row onto the receipt.
                objBD.SQLExecuteLite("Update cobros as cob set saldo =  ccc.saldo from cuentacorrienteclientes ccc where ccc.compdoctipo=20 and ccc.compdocid=cob.id and cob.id=" + dblCobroId);

            }
        }



        /// <summary>
        /// Builds the inputs Save expects from a table of selected documents. Each pDT row must
        /// carry comprobantetipo and comprobanteid; a null pDT leaves no ledger entries to link.
        /// </summary>
        public long Finalizar(DataTable pDT, int plngCliente,
        int pintUsuario, int plngCajaRegistro,
        double pdblImporteCobro, double pdblSaldo, DateTime FechaRegistro,
        DateTime FechaComprobante)
        {
            #region New Datatables
            // One-row receipt table whose columns match what Save reads from its first row:
            // ClienteId, the two dates and Observaciones, plus Usuario.
            DataTable Dtrecibo = new DataTable();
            Dtrecibo.Reset();

            DataRow Registros;

            //variables to hold currentRows
            DataRow[] currentRows, DtCtasCtesmarcadas;



            DataColumn columna = new DataColumn();
            columna.DataType = System.Type.GetType("System.Int32");
            columna.ColumnName = "ClienteId";
            //Add the columns to table 
            Dtrecibo.Columns.Add(columna);




            columna = new DataColumn();
            columna.DataType = System.Type.GetType("System.Int32");
            columna.ColumnName = "Numero";
            //Add the columns to table 
            Dtrecibo.Columns.Add(columna);


            columna = new DataColumn();
            columna.DataType = System.Type.GetType("System.Int32");
            columna.ColumnName = "Id";
            //Add the columns to table 
            Dtrecibo.Columns.Add(columna);



            columna = new DataColumn();
            columna.DataType = System.Type.GetType("System.DateTime");
            columna.ColumnName = "FechaRegistro";
            //Add the columns to table 
            Dtrecibo.Columns.Add(columna);

            columna = new DataColumn();
            columna.DataType = System.Type.GetType("System.DateTime");
            columna.ColumnName = "FechaComprobante";
            //Add the columns to table 
            Dtrecibo.Columns.Add(columna);


            columna = new DataColumn();
            columna.DataType = System.Type.GetType("System.Int32");
            columna.ColumnName = "Usuario";
            //Add the columns to table 
            Dtrecibo.Columns.Add(columna);

            columna = new DataColumn();
            columna.DataType = System.Type.GetType("System.String");
            columna.ColumnName = "Observaciones";
            //Add the columns to table 
            Dtrecibo.Columns.Add(columna);


            // #####  loading the data table

            DataRow NewReg = Dtrecibo.NewRow();

            // The receipt row takes the caller's dates; Save reads them from the row.
            NewReg["FechaComprobante"] = FechaComprobante;
            NewReg["FechaRegistro"] = FechaRegistro;
            NewReg["Usuario"] = pintUsuario;
            NewReg["ClienteId"] = plngCliente;
            // Id and Numero are placeholders; Save takes the id from the inserted Cobros row and
            // sets Numero from it.
            NewReg["Id"] = 0;
            NewReg["Numero"] = 0;
            // Save writes this text into Cobros.Observaciones.
            NewReg["Observaciones"] = "-";

            Dtrecibo.Rows.Add(NewReg);


            // loading the E_cobro

            var cobroObject = new E_Cobro();
            // Only dates, customer and user are set here; PercepcionesId is not assigned, and Save
            // registers a perception movement only when it is not 0.
            cobroObject.FechaRegistro = FechaRegistro;
            cobroObject.FechaComprobante = FechaComprobante;
            cobroObject.ClienteId = plngCliente;
            cobroObject.UsuarioId = pintUsuario;






            #endregion


            # region building dttable checked

            // DtaSelected carries the id and saldo of each ledger entry to link; checkedtable
            // carries the same ids, each marked "X", the mark SaveCobrosCtasCtes requires before
            // it links an entry.
            DataTable DtaSelected = new DataTable();

            DataTable checkedtable = new DataTable();

            // this are the output : the checked ids and their saldos
            DataColumn col1 = new DataColumn();
            col1.DataType = System.Type.GetType("System.Int32");
            col1.ColumnName = "id";
            DtaSelected.Columns.Add(col1);

            DataColumn col = new DataColumn();
            col.DataType = System.Type.GetType("System.Double");
            col.ColumnName = "saldo";
            DtaSelected.Columns.Add(col);

            DataColumn col2 = new DataColumn();
            col2.DataType = System.Type.GetType("System.Int32");
            col2.ColumnName = "id";
            checkedtable.Columns.Add(col2);

            DataColumn col3 = new DataColumn();
            col3.DataType = System.Type.GetType("System.String");
            col3.ColumnName = "marca";
            checkedtable.Columns.Add(col3);
            // adding the marked data to this tables





            if (pDT != null)
            {
                // select returns a collection of the datatable
                currentRows = pDT.Select();
                string SQL;
                // loop that for each element 
                for (int i = 0; i < currentRows.Length; i++)
                {
                    // Finds the ledger entries for this document type and id; a document with no
                    // entry adds nothing, and one with several adds each of them.
                    SQL = "select Id, Saldo from CuentaCorrienteClientes" +
                              " where CompDocTipo= " + Convert.ToInt64(currentRows[i]["comprobantetipo"]) +
                              " and CompDocId= " + Convert.ToInt64(currentRows[i]["comprobanteid"]) + "";
                    DtCtasCtesmarcadas = objBD.GetDTLite(SQL).Select();
                    for (int j = 0; j < DtCtasCtesmarcadas.Length; j++)
                    {
                        Registros = DtaSelected.NewRow();
                        Registros["id"] = DtCtasCtesmarcadas[j]["Id"];
                        Registros["saldo"] = DtCtasCtesmarcadas[j]["Saldo"];
                        DtaSelected.Rows.Add(Registros);

                        Registros = checkedtable.NewRow();
                        Registros["id"] = DtCtasCtesmarcadas[j]["Id"];
                        Registros["marca"] = "X";
                        checkedtable.Rows.Add(Registros);
                    }
                }
            }




            #endregion


            // Passes saldo 0, pesos as importe plus saldo, deuda as importe and a due date 30 days
            // from today. For example, importe 1000 and saldo 200 record a 1200 Efectivo movement
            // and pass deuda 1000, and with saldo 0 every marked entry is linked for its full
            // saldo.
            Save(Dtrecibo, null, DtaSelected, checkedtable,
                 0, (pdblImporteCobro + pdblSaldo), 0, 0,
                0, pdblImporteCobro, plngCajaRegistro, DateTime.Today.AddDays(30),
                pdblSaldo,
                cobroObject, FechaRegistro);
            return 23;
        }

        /// <summary>
        /// Writes a receipt and everything hanging off it. mDT must hold at least one current row,
        /// whose first row supplies ClienteId, dates and Observaciones. mDtCtasCtes lists ledger
        /// ids with their saldos, and mDtCtasCtesMarcadas lists the ids with their marks.
        /// </summary>
        public void Save(DataTable mDT, DataTable Rs, DataTable mDtCtasCtes, DataTable mDtCtasCtesMarcadas,
            double pdblsaldo, double pdblPesos, double pdblDolares, double pdblTickets,
            double pdblchequesterceros, double pDeuda, int pCajaRegistroId, DateTime dteFechaVencimiento,
            double pdblDiferenciaVuelto, E_Cobro objCobro, DateTime FechaCobro)
        {
            D_CajaMovimientos objCajaMovBD = new D_CajaMovimientos();
            D_ClientesCtaCte objClientesCtaCteBD = new D_ClientesCtaCte();
            string strSql = "";
            double lngCobroId = 0;
            int lngOperacionId = 0;

            // Rounded to two decimals before it is stored on the receipt and passed to
            // SaveCobrosCtasCtes and ActualizarSaldos.
            pdblsaldo = Math.Round(pdblsaldo, 2);

            // Only current rows are read, so rows in the Deleted state are skipped.
            DataRow[] rowsRecibo = mDT.Select(null, null, DataViewRowState.CurrentRows);

            // popping out a array from table

            DataRow[] currentRows = mDtCtasCtesMarcadas.Select(null, null, DataViewRowState.CurrentRows);

            // Parameterized update and insert
            try
            {
                using (SQLiteConnection con = D_GeneralBD.CreateConnectionLite())
                using (SQLiteCommand command = new SQLiteCommand())
                {
                    con.Open();
                    command.Connection = con;
                    #region Grabar Cobros
                    // The insert and the last_insert_rowid query run as one command, so
                    // ExecuteScalar returns the new receipt id.
                    strSql = "INSERT INTO Cobros (ClienteId,FechaComprobante,FechaRegistro,Saldo,Observaciones) " +
                                "VALUES (@ClienteId,@FechaComprobante,@FechaRegistro,@Saldo,@Observaciones);SELECT last_insert_rowid()";

                    // add parameters to insert
                    command.Parameters.AddWithValue("@ClienteId", rowsRecibo[0]["ClienteId"].ToString());
                    command.Parameters.AddWithValue("@FechaComprobante", Convert.ToDateTime(rowsRecibo[0]["FechaComprobante"]));
                    command.Parameters.AddWithValue("@FechaRegistro", Convert.ToDateTime(rowsRecibo[0]["FechaRegistro"]));
                    command.Parameters.AddWithValue("@Observaciones", Convert.ToString(rowsRecibo[0]["Observaciones"]));
                    command.Parameters.AddWithValue("@Saldo", pdblsaldo);
                    
                    //3) SQlite: add sqltext and parameters
                    command.CommandText = strSql;
                    
                    // An id above Int32.MaxValue makes Convert.ToInt32 throw, which the catch
                    // below turns into an ArgumentException.
                    lngCobroId = Convert.ToInt32(command.ExecuteScalar());
                    
                    // Numbers the receipt with its own id, so Numero equals Id.
                    strSql = "Update Cobros set numero = @CobroId where id=@CobroId";
                    command.CommandText = strSql;
                    command.Parameters.AddWithValue("@CobroId", lngCobroId);
                    command.ExecuteNonQuery();

                    #endregion
                }
            }
            catch (Exception Err)
            {
                // Any failure in the insert, including an empty mDT indexed by rowsRecibo[0],
                // surfaces as an ArgumentException carrying only the original message.
                throw new ArgumentException(Err.Message);
            }


            // The Id of the first marked entry becomes the operation id on every cash movement,
            // 0 when no entry is marked.
            if (currentRows.Length > 0)
                lngOperacionId = Convert.ToInt32(currentRows[0]["Id"]);



            #region Movimientos

            // A movement is registered only for a non-zero amount, so a receipt paid entirely in
            // pesos gets just the Efectivo movement.
            if (pdblPesos != 0)
                objCajaMovBD.RegistrarMovimiento(lngCobroId, E_Comprobantes.Cobro, (int)E_Operaciones.Efectivo, lngOperacionId,
                     FechaCobro, pdblPesos, true, pCajaRegistroId);
            if (pdblDolares != 0)
                objCajaMovBD.RegistrarMovimiento(lngCobroId, E_Comprobantes.Cobro, (int)E_Operaciones.Dolares, lngOperacionId,
                     FechaCobro, pdblDolares, true, pCajaRegistroId);

            // The loop keeps the values of the last row read; if no retenciones row has that Id,
            // the movement is still registered with type 0, id 0 and amount 0.
            if (objCobro.PercepcionesId != 0)
            {
                strSql = "select * from retenciones where Id=" + objCobro.PercepcionesId;
                int id = 0, RetencionTipoId = 0;
                double Monto = 0;
                var Dt = objBD.GetDTLite(strSql);
                foreach (DataRow row in Dt.Rows)
                {
                    Monto = Convert.ToDouble(row["Monto"]);
                    id = Convert.ToInt32(row["Id"]);
                    RetencionTipoId = Convert.ToInt32(row["RetencionTipoId"]);
                }
                objCajaMovBD.RegistrarMovimiento(lngCobroId, E_Comprobantes.Cobro, RetencionTipoId,
                           id, FechaCobro, Monto, true, pCajaRegistroId);
            }



            #endregion


            // With no ledger entries there is nothing to link, so SaveCobrosCtasCtes is skipped;
            // balances are still updated below.
            if (mDtCtasCtes.Rows.Count > 0)
            {
                SaveCobrosCtasCtes(lngCobroId, mDtCtasCtesMarcadas, mDtCtasCtes, pdblsaldo, pDeuda);
            }


            // Runs last, after the receipt, its movements and its links are written, using the
            // rounded saldo and the customer from the first receipt row.
            objClientesCtaCteBD.ActualizarSaldos(lngCobroId, pdblsaldo,
                Convert.ToInt32(rowsRecibo[0]["ClienteId"].ToString()),
            pDeuda, dteFechaVencimiento);

        }


        /// <summary>
        /// Inserts one CobrosCuentaCorriente row for each entry of DtCtasCtesmarcadas marked "X",
        /// with the amount taken from the matching DtCtasCtes entry. The importe depends on Saldo,
        /// which can change from one entry to the next.
        /// </summary>
        private void SaveCobrosCtasCtes(double dblCobroId, DataTable DtCtasCtesmarcadas, DataTable DtCtasCtes, double Saldo, double dblDeuda)
        {
            DataRow[] currentRows;
            string strSql = "";
            // se maneja con doubles
            double saldocta = 0;
            int intCtasCtesId = 0;
            // Both amounts are rounded so the comparisons below work on two-decimal values.
            Saldo = Math.Round(Saldo, 2);
            dblDeuda = Math.Round(dblDeuda, 2);

            try
            {
                using (SQLiteConnection con = D_GeneralBD.CreateConnectionLite())
                using (SQLiteCommand command = new SQLiteCommand())
                {
                    con.Open();
                    if (DtCtasCtes.Rows.Count > 0)
                    {
                        currentRows = DtCtasCtesmarcadas.Select(null, null, DataViewRowState.CurrentRows);
                        for (int i = 0; i < currentRows.Length; i++)
                        {
                            // Rows without the mark are skipped; DataRow column lookup is
                            // case-insensitive, so "Marca" finds the "marca" column Finalizar
                            // creates.
                            if (currentRows[i]["Marca"].ToString() == "X")
                            {
                                // Expects the marked id in DtCtasCtes; no match makes CtasCtes[0]
                                // throw.
                                DataRow[] CtasCtes = DtCtasCtes.Select("id = " + Convert.ToInt32(currentRows[i]["id"].ToString()) + "");

                                saldocta = Convert.ToDouble(CtasCtes[0]["Saldo"].ToString());
                                intCtasCtesId = Convert.ToInt32(CtasCtes[0]["Id"].ToString());

                                // si el saldo cubre la cuenta corriente, ej. pago en
                                // efectivo o por nc
                                if (Saldo > 0 || (Saldo < 0 && dblDeuda == 0) || (Saldo < 0 && saldocta < Saldo))
                                {
                                    // First case: importe is the entry saldo minus Saldo. With
                                    // Saldo 50 and saldo 300 the link gets 250 and Saldo stays 50
                                    // for the next entry. With Saldo -20, deuda 0 and saldo 300 it
                                    // gets 320, and Saldo is reset to 0, so later entries fall to
                                    // the full-saldo case.
                                    strSql = "insert into Cobroscuentacorriente " +
                                        "(CobroId,cuentacorrienteid,importe) values (@CobroId ,@CtasctesId,@CtasctesSaldo - @Saldo)";

                                    command.Connection = con;
                                    command.CommandText = strSql;
                                    command.Parameters.AddWithValue("@CobroId", dblCobroId);
                                    command.Parameters.AddWithValue("@CtasctesId", intCtasCtesId);
                                    command.Parameters.AddWithValue("@CtasctesSaldo", saldocta);
                                    command.Parameters.AddWithValue("@Saldo", Saldo);
                                    command.ExecuteNonQuery();

                                    if (Saldo < 0) Saldo = 0;
                                }

                                // si hay saldo como para saldar la cuenta corriente
                                else
                                {
                                    // Second case, reached when Saldo is 0, or when Saldo is
                                    // negative with a non-zero deuda and the entry saldo not below
                                    // it: the link carries the entry's full saldo.
                                    strSql = "insert into Cobroscuentacorriente " +
                                        "(CobroId,cuentacorrienteid,importe) values (@CobroId ,@CtasctesId ,@CtasctesSaldo)";

                                    command.CommandText = strSql;
                                    command.Connection = con;
                                    command.Parameters.AddWithValue("@CobroId", dblCobroId);
                                    command.Parameters.AddWithValue("@CtasctesId", Convert.ToInt32(CtasCtes[0]["id"].ToString()));
                                    command.Parameters.AddWithValue("@CtasctesSaldo", Convert.ToDouble(CtasCtes[0]["Saldo"].ToString()));
                                    command.ExecuteNonQuery();
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception Err)
            {
                // Errors from the lookup or the inserts, including a marked id missing from
                // DtCtasCtes, surface as an ArgumentException carrying only the original message.
                throw new ArgumentException(Err.Message);
            }
        }



        /// <summary>
        /// Returns one row per receipt of the customer whose FechaBorrado equals pFechaBorrado and
        /// whose FechaComprobante is at or after pFechaComprobante, with its cash movement amounts
        /// rounded to two decimals and summed.
        /// </summary>
        public System.Data.DataTable GetRecibos(int pClienteId, string pFechaBorrado, string pFechaComprobante)
        {
            string strSql = "";
            // The LEFT JOIN keeps receipts without movements, whose CASE expressions give 0, so
            // their totals come back as 0 rather than NULL. Pesos, Retencion and Percepcion split
            // the total by documentotipo 101, 1 and 2; other types count only in TotalRecibo.
            strSql = "SELECT        C.Id, MAX(C.FechaComprobante) AS FechaComprobante, MAX(C.Numero) AS Numero, MAX(round(C.Saldo,2)) AS Saldo, C.Observaciones,"
                + @"
       SUM (case when not cm.importe is null then round(cm.importe,2) else 0 end) as TotalRecibo,
              SUM(Case When documentotipo = 101 then (round(cm.importe,2)) else 0 end) AS Pesos ,
              SUM(Case When documentotipo =1  then (round(cm.importe,2)) else 0 end) AS Retencion,
              SUM(Case When documentotipo =2  then (round(cm.importe,2)) else 0 end) AS Percepcion
 
 
FROM            Cobros C LEFT OUTER JOIN
                         cajamovimientos Cm ON C.Id = Cm.comprobanteid AND Cm.comprobantetipo = 20
" + @"WHERE        (C.FechaBorrado = @FechaBorrado) AND (C.ClienteId = @ClienteId) AND (C.FechaComprobante >= @FechaComprobante) GROUP BY C.Id, C.Observaciones, C.UsuarioId";

            DataTable dtRecibos = new DataTable();
            using (SQLiteConnection con = D_GeneralBD.CreateConnectionLite())
            using (SQLiteCommand command = new SQLiteCommand(strSql, con))
            {
                // A null filter is sent as an empty string, which the equality and >= comparisons
                // then use as is.
                command.Parameters.AddWithValue("@FechaBorrado", pFechaBorrado ?? "");
                command.Parameters.AddWithValue("@ClienteId", pClienteId.ToString());
                command.Parameters.AddWithValue("@FechaComprobante", pFechaComprobante ?? "");
                using (SQLiteDataAdapter adapter = new SQLiteDataAdapter(command))
                {
                    // Fill opens and closes the connection itself, so it is never opened
                    // explicitly here.
                    adapter.Fill(dtRecibos);
                }
            }
            return dtRecibos;
        }
        #endregion
    }
}
