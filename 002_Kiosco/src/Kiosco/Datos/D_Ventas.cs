/*
 * Handles sale headers in the Ventas table of the SQLite database. A sale starts as a placeholder
 * header from InsertarCabecera, numbered -1 with EnProceso = 1, and the returned id identifies it.
 * GrabarCabecera then writes the number, total, state and user over that row. EliminarCabecera
 * clears placeholders left in that state, and GetMax reads the highest number from Empresa. Delete
 * voids the sale's account entries, restores stock, and removes its detail rows and header, but
 * stops early while the customer account still has live entries for the sale.
 */
using System;
using System.Data.Common;
using System.Data.SQLite;
using System.Data.SqlClient;


namespace Kiosco.Datos
{
    public class D_Ventas
    {
      
        public int EliminarCabecera()
        {
            string sql = "";
            using (var con = D_GeneralBD.CreateConnectionLite())
            {
                con.Open();
                using (var cmd = new SQLiteCommand())
                {
                    cmd.Connection = con;
                    // Matches only headers still in the placeholder state that InsertarCabecera
                    // creates. A header whose number is no longer -1 or whose EnProceso is no
                    // longer 1 is left alone. Returns 1 whenever the delete runs.
                    sql = "delete from Ventas where numero=-1 and enproceso=1";
                    cmd.CommandText = sql;
                    cmd.ExecuteNonQuery();
                    return 1;

                }
            }
        }

        public int InsertarCabecera()
        {
            string sql = "";
            using (var con = D_GeneralBD.CreateConnectionLite())
            {
                con.Open();
                using (var cmd = new SQLiteCommand())
	            {
		            cmd.Connection = con;
                    sql = @"Insert Into Ventas (Numero,FechaComprobante,EnProceso) 
                    Values(@Numero,@FechaComprobante,1);
                    select last_insert_rowid()";
		            cmd.CommandText = sql;
                    cmd.Parameters.AddWithValue("@Numero", -1);
                    cmd.Parameters.AddWithValue("@FechaComprobante", DateTime.Now);

                    // last_insert_rowid() runs in the same batch on the same connection, so it
                    // gives the id of the row just inserted, which ExecuteScalar returns.
                    // FechaComprobante takes the local clock's time.
                    return Convert.ToInt32(cmd.ExecuteScalar());

	            }
            }
            
           
        }

        public E_Ventas GetMax()
        {
            try
            {
                using (var con = D_GeneralBD.CreateConnectionLite())
                {
                    con.Open();
                    using (var cmd = new SQLiteCommand())
                    {
                        cmd.Connection = con;
                        cmd.CommandText = "select max(Ventasnumeracion)as Numero from Empresa";
                        E_Ventas lst = new E_Ventas();
                        using (SQLiteDataReader r = cmd.ExecuteReader())
                        {
                            while (r.Read())
                            {
                                E_Venta item = new E_Venta();
                                // MAX returns one row even when Empresa is empty, but its value is
                                // then NULL and Convert.ToDecimal throws InvalidCastException.
                                // Otherwise the list holds one item carrying the highest number.
                                item.Numero = Convert.ToDecimal(r["Numero"]);
                                lst.Add(item);
                            }
                            return lst;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;  
            }
            
        }

        public void GrabarCabecera(E_Venta item)
        {
            string sql = "";
            using (var con = D_GeneralBD.CreateConnectionLite())
            {
                con.Open();
                using (var cmd = new SQLiteCommand())
                {
                    cmd.Connection = con;
                    sql = @"Update Ventas
                    set numero=@Numero,   
                    total=@total,                
                    EnProceso=@EnProceso,
                    UsuarioId=@UsuarioId 
                    where id=@Id";
                    cmd.CommandText = sql;
                    cmd.Parameters.AddWithValue("@Numero", item.Numero);
                    cmd.Parameters.AddWithValue("@EnProceso", item.EnProceso);
                    cmd.Parameters.AddWithValue("@FechaRegistro", item.FechaRegistro);
                    cmd.Parameters.AddWithValue("@total", item.Total);
                    cmd.Parameters.AddWithValue("@UsuarioId", item.UsuarioId);
                    
                    // The row is chosen by item.Id, so the id that InsertarCabecera returned must
                    // be carried on the item. FechaComprobante keeps its insert-time value.
                    cmd.Parameters.AddWithValue("@Id", item.Id);
                   
                    cmd.ExecuteNonQuery();

                }
            }

        }

        public string Delete(E_Venta item)
        {
            try
            {
                

                string sql = "";
                string comando = "";
                using (var con = D_GeneralBD.CreateConnectionLite())
                {
                    
                    con.Open();
                    SQLiteTransaction tran = con.BeginTransaction();
                    
                    using (var cmd = new SQLiteCommand())
                    {
                        cmd.Connection = con;
                        // This sets the type on the caller's object, and 20 is the type used in
                        // the count below.
                        item.ComprobanteTipo = 20;

                        sql = "select count(*) from cuentacorrienteclientes where compdoctipo=@CompDocTipo and compdocid=@CompDocId and borrado='0'";
                        cmd.CommandText = sql;
                        cmd.Parameters.AddWithValue("@CompDocTipo", item.ComprobanteTipo);
                        cmd.Parameters.AddWithValue("@CompDocId", item.Id);
                        // Counts this sale's account entries not yet voided (borrado '0'). Any
                        // such entry rolls the transaction back and returns the message, leaving
                        // stock, detail and header untouched.
                        int vluRetono = Convert.ToInt32(cmd.ExecuteScalar());
                        if (vluRetono != 0) //si es cero no hay nada en detalle
                        {
                            if (vluRetono > 0)
                            {
                                comando = "Anule primero el Cobro!";
                                tran.Rollback();
                                return comando;
                            }
                        }
                        else
                        {
                            // Marks as voided the entries of this sale, by its type and id, whose
                            // saldo equals debe - haber. It is committed before the steps below run.
                            sql ="UPDATE CuentaCorrienteClientes  Set Borrado = 1 WHERE CompDocId = @CompDocId and CompDocTipo = (select ComprobanteTipo from Ventas where Id = @CompDocId) and saldo = debe - haber ";  
                            
                            cmd.CommandText = sql;
                            cmd.Parameters.Clear();
                            cmd.Parameters.AddWithValue("@CompDocId", item.Id);

                           vluRetono = Convert.ToInt32(cmd.ExecuteScalar());

                            // The commit happens before the stock, detail and header steps, so if
                            // any of them throws, the entries already voided stay voided.
                            tran.Commit();
                        }


                    }
                }


                // ACTUALIZAMOS EL STOCK 
                D_Articulos art = new D_Articulos();
                // Reached only when no live account entry was found; the steps then run in order:
                // stock, detail rows, header.
                art.ActualizarStock(Convert.ToDouble(item.Id), "+", "V", false, 0);
                art = null;

                // ELIMINAMOS EL DETALLE
                D_VentasRenglones ventasren = new D_VentasRenglones();
                ventasren.EliminarDetalle(Convert.ToDouble(item.Id));
                ventasren = null;


                // ELIMINAMOS LA CABECERA
                D_Manager man = new D_Manager();
                // The header row is deleted by its id, which is built into the SQL text from
                // item.Id.
                string borrar = "Delete from  ventas where id=" + item.Id;
                man.SQLExecuteLite(borrar);

                // comando is still empty on this path, so an empty string means the sale was
                // removed, while the message text means it was refused.
                return comando;
            }
            catch (Exception ex)
            {
                throw ex;
            }

            
        }
    }
}
