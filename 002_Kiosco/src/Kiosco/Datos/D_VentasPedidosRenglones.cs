/*
 * Adds and clears the lines of VentasPedidosRenglones for an order header, and each call opens and
 * closes its own connection. D_VentasPedidos.Delete calls EliminarDetalle before it removes the
 * header row, so an order's lines are gone before its header.
 */
using System.Linq;
using System.Data.SQLite;

namespace Kiosco.Datos
{
    /// <summary>
    /// Writes and clears the line rows of VentasPedidosRenglones for an order header.
    /// </summary>
    public class D_VentasPedidosRenglones
    {
        /// <summary>
        /// Adds exactly one line per call, tied to item.VentaId. Nothing checks for duplicates, so
        /// calling twice with the same item stores two rows.
        /// </summary>
        public void InsertarDetalle(E_VentasRenglon item)
        {
            string strSQL = "";
            using (SQLiteConnection cnn = D_GeneralBD.CreateConnectionLite())
            {
                cnn.Open();
                using (SQLiteCommand cmd = new SQLiteCommand())
                {
                    cmd.Connection = cnn;
                    strSQL = @"Insert Into VentasPedidosRenglones (VentaId,ArticuloId,Cantidad,Precio) 
                    Values(@VentaId,@ArticuloId,@Cantidad,@Precio)";
                    cmd.CommandText = strSQL;
                    cmd.Parameters.AddWithValue("@VentaId", item.VentaId);
                    cmd.Parameters.AddWithValue("@ArticuloId", item.ArticuloId);
                    cmd.Parameters.AddWithValue("@Cantidad", item.Cantidad);
                    cmd.Parameters.AddWithValue("@Precio", item.Precio);

                    cmd.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Takes the header id as a double and removes every line whose VentaId equals it. When no
        /// line matches, the statement affects nothing and no error is raised.
        /// </summary>
        public void EliminarDetalle(double item)
        {
            string strSQL = "";
            using (SQLiteConnection cnn = D_GeneralBD.CreateConnectionLite())
            {
                cnn.Open();
                using (SQLiteCommand cmd = new SQLiteCommand())
                {
                    cmd.Connection = cnn;
                    strSQL = @"Delete from VentasPedidosRenglones                   
                    where Ventaid=@Id";
                    cmd.CommandText = strSQL;
                    cmd.Parameters.AddWithValue("@Id", item);
                    cmd.ExecuteNonQuery();
                }
            }
        }

       

    }

    
}
