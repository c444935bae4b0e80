/*
 * Keeps order headers in the SQLite table VentasPedidos, with every method opening and closing its
 * own connection from D_GeneralBD.CreateConnectionLite. InsertarCabecera creates a draft header
 * marked by Numero -1 and EnProceso 1 and returns its id. GrabarCabecera later overwrites that
 * row's number, total, status, payer, Cae and user. EliminarCabecera discards any leftover drafts,
 * and GetMax reads the highest numbering held in Empresa. Delete refuses while active account
 * entries exist; otherwise it marks entries deleted, then removes the lines through
 * D_VentasPedidosRenglones and finally the header.
 */
using System;
using System.Linq;
using System.Data.SQLite;

namespace Kiosco.Datos
{
    public class D_VentasPedidos
    {
        /// <summary>
        /// Removes every header still holding the draft markers Numero -1 and EnProceso 1 that
        /// InsertarCabecera writes. It returns 1 whatever the affected row count is, including when
        /// no row matched.
        /// </summary>
        public int EliminarCabecera()
        {
            string strSQL = "";
            using (SQLiteConnection cnn = D_GeneralBD.CreateConnectionLite())
            {
                cnn.Open();
                using (SQLiteCommand cmd = new SQLiteCommand())
                {
                    cmd.Connection = cnn;
                    strSQL = "delete from VentasPedidos where numero=-1 and enproceso=1";
                    cmd.CommandText = strSQL;
                    cmd.ExecuteNonQuery();                    
                    return 1;
                }
            }
        }

        /// <summary>
        /// Creates a draft header stamped with the current time and returns its new id. The insert
        /// and last_insert_rowid run in one command on the same connection, so the id read belongs
        /// to the row just inserted.
        /// </summary>
        public int InsertarCabecera()
        {

            string strSQL = "";
            using (SQLiteConnection cnn = D_GeneralBD.CreateConnectionLite())
            {
                cnn.Open();
                using (SQLiteCommand cmd = new SQLiteCommand())
                {
                    cmd.Connection = cnn;
                    strSQL = @"Insert Into VentasPedidos (Numero,FechaComprobante,EnProceso) 
                    Values(@Numero,@FechaComprobante,1);
                    select last_insert_rowid()";
                    cmd.CommandText = strSQL;
                    cmd.Parameters.AddWithValue("@Numero", -1);
                    cmd.Parameters.AddWithValue("@FechaComprobante", DateTime.Now);

                    return Convert.ToInt32(cmd.ExecuteScalar());

                }
            }
        }

        /// <summary>
        /// Holds one aggregate row, so the returned collection gets exactly one E_VentaPedido. If
        /// Empresa has no rows, max yields NULL and Convert.ToDecimal throws on the DBNull value.
        /// </summary>
        public E_VentasPedidos GetMax()
        {
            using (SQLiteConnection cnn = D_GeneralBD.CreateConnectionLite())
            {
                try
                {
                    cnn.Open();
                    using (SQLiteCommand cmd = new SQLiteCommand())
                    {
                        cmd.Connection = cnn;
                        cmd.CommandText = "select max(VentasPedidosnumeracion)as Numero from Empresa";
                        E_VentasPedidos Eitem = new E_VentasPedidos();
                        using (SQLiteDataReader dr = cmd.ExecuteReader())
                        {
                            while (dr.Read())
                            {
                                E_VentaPedido item = new E_VentaPedido();
                                item.Numero = Convert.ToDecimal(dr["Numero"]);
                                Eitem.Add(item);
                            }
                            return Eitem;
                        }
                    }
                }
                catch (Exception ex)
                {
                    throw ex;
                }
            }
        }

        /// <summary>
        /// Matches the row by item.Id, normally an id returned by InsertarCabecera, and writes
        /// item.ClienteId into PagadorId. An id that matches no row changes nothing and raises no
        /// error.
        /// </summary>
        public void GrabarCabecera(E_VentaPedido item)
        {
            string strSQL = "";
            using (SQLiteConnection cnn = D_GeneralBD.CreateConnectionLite())
            {
                cnn.Open();
                using (SQLiteCommand cmd = new SQLiteCommand())
                {
                    cmd.Connection = cnn;
                    strSQL = @"Update VentasPedidos
                    set numero=@Numero,   
                    total=@total,                
                    EnProceso=@EnProceso,
                    PagadorId=@PagadorId,
                    Cae=@Cae,
                    UsuarioId=@UsuarioId 
                    where id=@Id";
                    cmd.CommandText = strSQL;
                    cmd.Parameters.AddWithValue("@Numero", item.Numero);
                    cmd.Parameters.AddWithValue("@EnProceso", item.EnProceso);
                    // The statement has no @FechaRegistro placeholder, so this value never reaches
                    // the row.
                    cmd.Parameters.AddWithValue("@FechaRegistro", item.FechaRegistro);

                    cmd.Parameters.AddWithValue("@total", item.Total);
                    cmd.Parameters.AddWithValue("@UsuarioId", item.UsuarioId);

                    cmd.Parameters.AddWithValue("@Cae", item.Cae);
                    cmd.Parameters.AddWithValue("@PagadorId", item.ClienteId);
                    cmd.Parameters.AddWithValue("@Id", item.Id);

                    cmd.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Returns an empty string on success, or a message when active account entries block the
        /// deletion. The steps run in this order: count entries, mark them deleted and commit,
        /// delete the lines, delete the header. The last two steps use their own connections and
        /// are not part of the transaction.
        /// </summary>
        public string Delete(E_VentaPedido item)
        {
            try
            {
                string strSQL = "";
                string strErr = "";
                using (SQLiteConnection cnn = D_GeneralBD.CreateConnectionLite())
                {
                    cnn.Open();
                    SQLiteTransaction t = cnn.BeginTransaction();
                    using (SQLiteCommand cmd = new SQLiteCommand())
                    {
                        cmd.Connection = cnn;
                        // Sets the type to 20 on the caller's object before counting. The check
                        // therefore covers only entries of that type, and the item keeps the value
                        // after the call.
                        item.ComprobanteTipo = 20;
                        strSQL = "select count(*) from cuentacorrienteclientes where compdoctipo=@CompDocTipo and compdocid=@CompDocId and borrado='0'";
                        cmd.CommandText = strSQL;
                        cmd.Parameters.AddWithValue("@CompDocTipo", item.ComprobanteTipo);
                        cmd.Parameters.AddWithValue("@CompDocId", item.Id);
                        int Cant = Convert.ToInt32(cmd.ExecuteScalar());
                        // Any positive count, for example 2 active entries, rolls back and returns
                        // the message. At that point nothing has been written yet, and the lines
                        // and header stay untouched.
                        if (Cant != 0)
                        {
                            if (Cant > 0)
                            {
                                strErr = "Anule primero el Cobro!";
                                t.Rollback();
                                return strErr;
                            }

                        }
                        else
                        {
                            // This statement reuses the @CompDocId parameter already bound above and
                            // takes only the entries of this order's own type. It is committed
                            // before the line step runs, so a later failure leaves the entries
                            // already marked as deleted.
                            strSQL = "UPDATE CuentaCorrienteClientes  Set Borrado = 1 WHERE CompDocId = @CompDocId and CompDocTipo = (select ComprobanteTipo from VentasPedidos where Id = @CompDocId) and saldo = debe - haber ";
                            cmd.CommandText = strSQL;
                            Cant = Convert.ToInt32(cmd.ExecuteScalar());
                            t.Commit();

                        }
                    }
                }

                // The lines are removed first, keyed by the header id converted to double. Only
                // after that is the header row deleted, through D_Manager.SQLExecuteLite.
                D_VentasPedidosRenglones dl = new D_VentasPedidosRenglones();
                dl.EliminarDetalle(Convert.ToDouble(item.Id));
                dl = null;
                D_Manager objBD = new D_Manager();
                strSQL = "Delete from  ventaspedidos where id=" + item.Id;
                objBD.SQLExecuteLite(strSQL);
                return strErr;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}
