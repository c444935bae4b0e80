/*
 * Writes and removes purchase lines. InsertarDetalle stores a ComprasRenglones row and then, on
 * the same open connection and command, an articulosmovimientos row for the same article and
 * quantity. EliminarDetalle removes lines by purchase id.
 */
using System;
using System.Data.SQLite;
using System.Linq;

namespace Kiosco.Datos
{
    public class D_ComprasRenglones
    {
        public void InsertarDetalle (E_ComprasRenglon item)
        {
            string strSql = "";
            using (SQLiteConnection con = D_GeneralBD.CreateConnectionLite())

            using (SQLiteCommand command = new SQLiteCommand())
            {

                con.Open();
                command.Connection = con;
                strSql = "Insert Into ComprasRenglones (CompraId,ArticuloId,Cantidad,Precio,Costo,Iva) " +
                    "Values(@CompraId,@ArticuloId,@Cantidad,@Precio,@Costo,@Iva)";

                command.CommandText = strSql;
                command.Parameters.AddWithValue("@CompraId", item.CompraId);

                command.Parameters.AddWithValue("@ArticuloId", item.ArticuloId);

                command.Parameters.AddWithValue("@Cantidad", item.Cantidad);

                command.Parameters.AddWithValue("@Precio", item.Precio);

                command.Parameters.AddWithValue("@Costo", item.Costo);

                command.Parameters.AddWithValue("@Iva", item.Iva);

                



                command.ExecuteNonQuery();


                // The movement reuses the line's article and quantity, with operacionid "100",
                // usuarioid 0 and the current local time as culture-formatted text.
                strSql = "INSERT into articulosmovimientos " +
                    "(articuloid,operacionid," +
                    "Cantidad,fecha,usuarioid) " +
                    "VALUES (@ArticuloId,@operacionid,@Cantidad,@fecha,@usuarioid)";

                command.CommandText = strSql;

                command.Parameters.AddWithValue("@Cantidad", item.Cantidad);

                command.Parameters.AddWithValue("@ArticuloId", item.ArticuloId);

                command.Parameters.AddWithValue("@operacionid", "100");

                command.Parameters.AddWithValue("@fecha", DateTime.Now.ToString());

                command.Parameters.AddWithValue("@usuarioid", 0);

                

                command.ExecuteNonQuery();
            }




        }





        public void EliminarDetalle(E_ComprasRenglon item)
        {
            string strSql = "";
            using (SQLiteConnection con = D_GeneralBD.CreateConnectionLite ())

            using (SQLiteCommand command = new SQLiteCommand())
            {
               
                    con.Open();
                    command.Connection = con;
                    // Removes every line of the purchase item.CompraId, not only the line item
                    // describes.
                    strSql = "Delete from ComprasRenglones where CompraId=@CompraId";
                    command.CommandText = strSql;
                    command.Parameters.AddWithValue("@CompraId", item.CompraId);
                    command.ExecuteNonQuery();
                
            }
        }
    }
}
