/*
 * Maintains purchase headers in the Compras table. A purchase starts as a placeholder row from
 * InsertarCabecera, numbered -1 and flagged EnProceso 1. GrabarCabecera later fills that row by
 * id, and EliminarCabecera clears any rows still carrying both marks. GetMax reads the highest
 * purchase numbering stored in Empresa, and EliminarCompra and DeleteGastos remove a purchase row
 * by id.
 */
using System;
using System.Data.SQLite;
using System.Linq;




namespace Kiosco.Datos


{
    public class D_Compras
    {
        /// <summary>
        /// Deletes the Compras row whose id is item.Id through D_Manager; this method does not
        /// touch the purchase's ComprasRenglones lines.
        /// </summary>
        public void EliminarCompra(E_Compra item)
        {
            try
            {
                D_Manager D_BD = new D_Manager();
                string strSql;

                strSql = "Delete from compras where id=" + item.Id;
                D_BD.SQLExecuteLite(strSql);

            }
            catch (Exception Err)
            {
                throw Err;
            }
        }

        #region Compra Cabecera


        /// <summary>
        ///  borra las cabeceras en proceso con numero -1
        /// </summary>
        /// <returns></returns>
        public int EliminarCabecera()
        {
            string strSql = "";
            using (SQLiteConnection con = D_GeneralBD.CreateConnectionLite())

            using (SQLiteCommand command = new SQLiteCommand())
            {

                con.Open();
                command.Connection = con;



                // Only rows matching both placeholder marks are deleted; a header already saved
                // with another number survives.
                strSql = "delete from Compras where numero=-1 and enproceso=1";


                command.CommandText = strSql;

                command.ExecuteNonQuery();

                // Returns 1 whenever the delete completes, however many rows it removed; a failure
                // throws instead.
                return 1;

            }
        }

        /// <summary>
        ///  este methos devuelve el id creado
        /// </summary>
        /// <returns></returns>
        public int InsertarCabecera()
        {
            string strSql = "";
            using (SQLiteConnection con = D_GeneralBD.CreateConnectionLite())

            using (SQLiteCommand command = new SQLiteCommand())
            {

                con.Open();
                command.Connection = con;



                // a) en proceso =1
                strSql = "Insert Into Compras (Numero,FechaComprobante,EnProceso) " +
                        "Values(@Numero,@FechaComprobante,1);" +
                        " select last_insert_rowid()";


                command.CommandText = strSql;

                // The pair of Numero -1 and EnProceso 1 is what EliminarCabecera looks for, so an
                // unfinished header can be cleared later.
                command.Parameters.AddWithValue("@Numero", -1);

                command.Parameters.AddWithValue("@FechaComprobante", DateTime.Today);

                // The insert and last_insert_rowid run as one command, so ExecuteScalar returns
                // the id of the row just inserted, the id GrabarCabecera later updates by.
                return Convert.ToInt32(command.ExecuteScalar());
            }

        }



        /// <summary>
        /// Returns a collection holding one E_Compra whose Numero is the highest Comprasnumeracion
        /// in Empresa. MAX without GROUP BY yields exactly one row; on an empty Empresa table that
        /// value is NULL and Convert.ToDecimal throws.
        /// </summary>
        public E_Compras GetMax()
        {
            try
            {


                using (SQLiteConnection con = D_GeneralBD.CreateConnectionLite())
                using (SQLiteCommand command = new SQLiteCommand())
                {
                    con.Open();
                    command.Connection = con;
                    command.CommandText = "select max(Comprasnumeracion)as Numero from Empresa";

                    E_Compras numero = new E_Compras();
                    using (SQLiteDataReader dr = command.ExecuteReader())
                    {
                        while (dr.Read())
                        {
                            E_Compra recs = new E_Compra();

                            recs.Numero = Convert.ToDecimal(dr["Numero"]);
                            

                            numero.Add(recs);
                        }
                        return numero;
                    }
                }
            }
            catch (Exception Err)
            {
                throw Err;
            }
        }

        /// <summary>
        /// Overwrites the header found by item.Id with the item's number, totals, date,
        /// description, supplier and user, and writes importe as 0. An id with no row updates
        /// nothing and raises no error.
        /// </summary>
        public void GrabarCabecera(E_Compra item)
        {
            string strSql = "";
            using (SQLiteConnection con = D_GeneralBD.CreateConnectionLite())

            using (SQLiteCommand command = new SQLiteCommand())

            {

                con.Open();

                command.Connection = con;

                strSql = "Update Compras " +
                        "set numero=@Numero,   " +
                        "total=@total," +
                        "gastos=@gastos," +
                        "descripcion=@descripcion," +
                        "FechaComprobante=@FechaComprobante," +
                        "importe=@importe," +
                        "proveedorid=@proveedorid," +                
                        "usuarioId=@UsuarioId             " +
                        "where id=@Id";


                command.CommandText = strSql;

                command.Parameters.AddWithValue("@Numero", item.Numero);
                
                command.Parameters.AddWithValue("@FechaRegistro", item.FechaRegistro);
                
                command.Parameters.AddWithValue("@FechaComprobante", item.FechaComprobante);
                
                command.Parameters.AddWithValue("@total", item.Total);
                
                command.Parameters.AddWithValue("@Id", item.Id);

                command.Parameters.AddWithValue("@gastos", item.Gastos);

                command.Parameters.AddWithValue("@UsuarioId", item.UsuarioId);


                //  nuevos parametros
                command.Parameters.AddWithValue("@descripcion", item.Descripcion);
                command.Parameters.AddWithValue("@proveedorid", item.ProveedorId);
                command.Parameters.AddWithValue("@importe", 0);


                command.ExecuteNonQuery();


            }
        }

        #endregion
        /// <summary>
        /// Deletes the Compras row by item.Id with the same statement EliminarCompra runs.
        /// </summary>
        public void DeleteGastos(E_Compra item)
        {
            try
            {
                D_Manager D_BD = new D_Manager();
                string strSql;

                strSql = "Delete from compras where id=" + item.Id;
                D_BD.SQLExecuteLite(strSql);

            }
            catch (Exception Err)
            {
                throw Err;
            }
        }


    }
}
