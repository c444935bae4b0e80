/*
 * Keeps a supplier current-account ledger in SQLite and reads open balances. Registrar writes one
 * movement per voucher, identified by document type and id: it first updates the matching
 * non-deleted row and inserts only when that update changed nothing, using one connection and one
 * command for both steps. GetDeudas builds a joined query over the client current-account table
 * and hands it to the D_Manager field, which returns the rows as a DataTable.
 */
using System;
using System.Data.SQLite;
using System.Data;
using Kiosco;
using Kiosco.Datos;

class N_CuentaCorrienteProveedores
{
    /// <summary>
    /// Upsert keyed on (CompDocTipo, CompDocId): calling it twice for the same voucher overwrites
    /// supplier, dates, Debe, Haber and Saldo instead of adding a second row.
    /// </summary>
    public void Registrar(Int32 pProveedorId, DateTime pFechaRegistro, DateTime pFechaVencimiento, Int32 pCompDocTipo, Double pCompDocId, Double pDebe, Double pHaber, Double pSaldoPago)
    {
        string sqlQuery = "";
        int cantidaregistros = 0;
        try
        {
            // Document types above 5 are skipped entirely: nothing is written and no error is
            // raised.
            if (pCompDocTipo <= 5)//sin los comprobantes de cobros
            {
                #region REGISTRA
                //REGISTRO 
                sqlQuery = "Update CuentaCorrienteProveedores set proveedorid = @pProveedorId, \r\n" +
                                                                    "FechaRegistro = @pFechaRegistro, \r\n" +
                                                                    "FechaVencimiento = @pFechaVencimiento, \r\n" +
                                                                    "Debe = @pDebe, \r\n" +
                                                                    "Haber = @pHaber, \r\n" +
                                                                    "Saldo = @pSaldoPago\r\n" +
                                                                    "WHERE borrado = 0 and COMPDOCTIPO = @pCompDocTipo AND COMPDOCID = @pCompDocId";

                // The connection and command are disposed by the using blocks even when a step
                // throws.
                using (SQLiteConnection dbcon = D_GeneralBD.CreateConnectionLite())
                {
                    dbcon.Open();

                    using (SQLiteCommand cmd = new SQLiteCommand())
                    {
                        cmd.Connection = dbcon;
                        cmd.CommandText = sqlQuery;
                        cmd.Parameters.AddWithValue("@pProveedorId", pProveedorId);
                        cmd.Parameters.AddWithValue("@pFechaRegistro", pFechaRegistro);
                        cmd.Parameters.AddWithValue("@pFechaVencimiento", pFechaVencimiento);
                        cmd.Parameters.AddWithValue("@pDebe", pDebe);
                        cmd.Parameters.AddWithValue("@pHaber", pHaber);
                        cmd.Parameters.AddWithValue("@pSaldoPago", pSaldoPago);
                        cmd.Parameters.AddWithValue("@pCompDocTipo", pCompDocTipo);
                        cmd.Parameters.AddWithValue("@pCompDocId", pCompDocId);

                        if (sqlQuery != "")
                        {
                            // ExecuteNonQuery returns the number of rows the update changed; only
                            // rows with borrado = 0 can match.
                            cantidaregistros = cmd.ExecuteNonQuery();
                        }

                        // Example: the first call for type 1, id 100 finds no live row, the update
                        // reports 0, and the insert below creates it; a second call then updates
                        // that row and skips the insert.
                        if (cantidaregistros <= 0)//ES EL PRIMER REGISTRO
                        {
                            // The insert sets neither borrado nor any id column, so those take
                            // whatever defaults the table defines.
                            sqlQuery = "Insert Into CuentaCorrienteProveedores (ProveedorId,FechaRegistro,FechaVencimiento,CompDocTipo,CompDocId,Debe,Haber,Saldo) Values (@pProveedorId,@pFechaRegistro,@pFechaVencimiento,@pCompDocTipo,@pCompDocId,@pDebe,@pHaber,@pSaldoPago)";
                            cmd.CommandText = sqlQuery;

                            cmd.Parameters.AddWithValue("@pProveedorId", pProveedorId);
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
                #endregion
            }
        }
        catch (Exception ex)
        {
            // Every failure, including SQLite errors, is wrapped in an ArgumentException with the
            // original exception kept as InnerException.
            throw new ArgumentException("Error al registrar la grabacion.", ex);
        }
    }
    /// <summary>
    /// Returns the open items of one client: rows of CuentaCorrienteClientes that are not deleted
    /// and have a non-zero Saldo.
    /// </summary>
    public DataTable GetDeudas(int pClienteId)
    {
        // Sales are joined only for CompDocTipo below 10 and collections only for type 20, so
        // Numero takes the sale number, else the collection number, else 0. Importe is Debe -
        // Haber, e.g. Debe 150 and Haber 50 give 100. The FechaBorrado test also passes when no
        // collection is joined, since the column is then null.
        string sqlQuery = " SELECT     CCC.FechaRegistro AS Fecha, Dt.Abreviacion AS Comprobante, coalesce(V.Numero, coalesce(cob.Numero, 0)) AS Numero, CCC.Saldo, \r\n" +
                                        "                   CCC.Debe - CCC.Haber AS Importe, CCC.FechaVencimiento AS Vencimiento, CCC.Id, CCC.CompDocTipo, CCC.CompDocId, CCC.Debe, CCC.Haber, Lp.Id AS ListaPrecioId,  \r\n" +
                                        "                   Lp.Abreviacion AS LPAbreviacion, Lp.AgruparResumen, Lp.CondicionPropiaTablaFicha AS CondicionLista, coalesce(V.MontoExento, 0) AS MontoExento, CCC.ClienteId,  \r\n" +
                        "                  CCC.Cuota\r\n" +
                                        "  FROM         CuentaCorrienteClientes CCC LEFT OUTER JOIN\r\n" +
                                        "                    Ventas V ON CCC.CompDocId = V.Id AND CCC.CompDocTipo < 10 \r\n" +
                                        "LEFT OUTER JOIN ComprobantesDocumentos Dt ON CCC.CompDocTipo = Dt.Id \r\n" +
                                        "LEFT OUTER JOIN ListasPrecio Lp ON V.ListaPrecioId = Lp.Id AND CCC.CompDocTipo < 10 \r\n" +
                                        "LEFT OUTER JOIN Cobros cob ON CCC.CompDocId = cob.Id AND CCC.CompDocTipo = 20\r\n" +
                                        " WHERE (borrado=0) and  (CCC.Saldo <> 0) AND (cob.FechaBorrado is null)\r\n " +
                     "            and ccc.clienteid=" + pClienteId;

        // D_Manager.GetDTLite runs the SQL text and returns its result as a DataTable.
        return objBD.GetDTLite(sqlQuery);
    }
    #region "OBJETOS DE LAS CLASES"
    /// <summary>
    /// One D_Manager per instance, shared by the query methods.
    /// </summary>
    private D_Manager objBD = new D_Manager();
    #endregion "OBJETOS DE LAS CLASES"
}
