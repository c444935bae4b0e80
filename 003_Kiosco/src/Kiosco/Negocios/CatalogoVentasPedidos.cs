/*
 * Reads and writes sales orders in SQLite: a header row in Ventaspedidos and its lines in
 * ventaspedidosrenglones, plus lookups in the cliente tables, the Empresa counter columns and the
 * FacturasImpresas table, and it can load a finished comprobante from one of two MySQL servers.
 * IniciarVenta reuses or inserts a header row and gives the Venta a random negative Numero.
 * ConfirmarVenta writes the header fields and inserts the lines. GuardarVenta or FinalizarVenta
 * then replaces the number with one built by GetMax, and FinalizarVenta also advances the matching
 * Empresa counter; CancelarVenta and the EliminarVenta overloads remove rows instead. The field
 * objVenta is shared state: the Retornar loaders replace it, and IniciarVenta writes into
 * whichever Venta it holds at that moment. Each method that queries opens its own connection, and
 * GetDRLite2 alone leaves its connection open inside the reader it returns.
 */
using Kiosco.Datos;
using Kiosco.Entidades;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Linq;
using System.Collections;

namespace Kiosco.Negocios
{
    public class CatalogoVentasPedidos
    {
        private Kiosco.Datos.D_Manager objBD = new Kiosco.Datos.D_Manager();
        /// <summary>
        /// Shared result slot. RetornarVentaEnProceso, RetornarVenta(double) and RetornarVentaMysql
        /// replace it with a fresh Venta, or with null. IniciarVenta writes Codigo, ClienteId and
        /// other fields into whatever it holds, so the Venta that IniciarVenta returns can carry
        /// fields and items left by an earlier load on the same instance.
        /// </summary>
        private Venta objVenta = new Venta();
        /// <summary>
        /// Holds 0 until IniciarVenta or the property setter assigns it.
        /// </summary>
        private int mCondicionIvaEmpresa;

        /// <summary>
        /// GetDRLite2 keeps the command and connection in these fields so they outlive the call;
        /// the reader it returns closes the connection when the reader is closed.
        /// </summary>
        private SQLiteCommand oCmdLite;
        private SQLiteConnection oCnnLite;
        private SQLiteDataAdapter oDadLite;

        /// <summary>
        /// Read and written directly; IniciarVenta also sets the backing field from the company
        /// record.
        /// </summary>
        public int CondicionIvaEmpresa
        {
            get { return mCondicionIvaEmpresa; }
            set { mCondicionIvaEmpresa = value; }
        }


        /// <summary>
        /// Builds a comprobante number from an Empresa counter column plus the current Unix time in
        /// seconds. The column is chosen from ComprobanteTipo and Formulario, and types 8 and 9
        /// read the same pedidos columns as type 3. Example: a type 2 with Formulario "B" reads
        /// NC_B; if that column holds 25 and strftime('%s','now') gives E, the result is 25 + E.
        /// GuardarVenta and FinalizarVenta call this before writing, and any exception propagates
        /// to them.
        /// </summary>
        public decimal GetMax(Venta objVenta)
        {
            using (SQLiteConnection objCnn = D_GeneralBD.CreateConnectionLite2())
            {
                try
                {
                    decimal retorno = 0;

                    string sql = "";

                    string campo = "";

                    objCnn.Open();
                    using (SQLiteCommand objCmd = new SQLiteCommand())
                    {
                        objCmd.Connection = objCnn;
                        // Type 1 has a fallback: a Formulario other than A, B or C still reads
                        // VentasC. The later types set campo only for those three letters.
                        if (objVenta.ComprobanteTipo == 1)
                        {

                            if (objVenta.Formulario == "C")
                            {
                                campo = "VentasC";
                            }
                            else if (objVenta.Formulario == "B")
                            {
                                campo = "VentasB";
                            }
                            else if (objVenta.Formulario == "A")
                            {
                                campo = "VentasA";
                            }
                            else
                            {
                                campo = "VentasC";
                            }


                        }
                        if (objVenta.ComprobanteTipo == 2)
                        {

                            if (objVenta.Formulario == "C")
                            {
                                campo = "NC_C";
                            }
                            if (objVenta.Formulario == "B")
                            {
                                campo = "NC_B";
                            }
                            if (objVenta.Formulario == "A")
                            {
                                campo = "NC_A";
                            }

                        }
                        if (objVenta.ComprobanteTipo == 3)
                        {

                            if (objVenta.Formulario == "C")
                            {
                                campo = "VentasPedidosC";
                            }
                            if (objVenta.Formulario == "B")
                            {
                                campo = "VentasPedidosB";
                            }
                            if (objVenta.Formulario == "A")
                            {
                                campo = "VentasPedidosA";
                            }

                        }
                        if (objVenta.ComprobanteTipo == 4)
                        {

                            if (objVenta.Formulario == "C")
                            {
                                campo = "ND_C";
                            }
                            if (objVenta.Formulario == "B")
                            {
                                campo = "ND_B";
                            }
                            if (objVenta.Formulario == "A")
                            {
                                campo = "ND_A";
                            }

                        }

                        if (objVenta.ComprobanteTipo == 8 | objVenta.ComprobanteTipo == 9)
                        {

                            if (objVenta.Formulario == "C")
                            {
                                campo = "VentasPedidosC";
                            }
                            if (objVenta.Formulario == "B")
                            {
                                campo = "VentasPedidosB";
                            }
                            if (objVenta.Formulario == "A")
                            {
                                campo = "VentasPedidosA";
                            }

                        }

                        // The column name is joined into the SQL text because SQLite parameters
                        // cannot stand for identifiers; it comes only from the fixed names chosen
                        // above. An aggregate without GROUP BY returns exactly one row, so the
                        // loop assigns retorno once.
                        sql = "select max(" + campo + ")+ strftime('%s','now') as Numero from Empresa";
                        objCmd.CommandText = sql;
                        using (SQLiteDataReader objDR = objCmd.ExecuteReader())
                        {
                            while (objDR.Read())
                            {
                                retorno = Convert.ToDecimal(objDR["Numero"]);
                            }
                            return retorno;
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
        /// Returns a random negative number that serves as the provisional Numero of a new order.
        /// Random.Next excludes its upper bound, so each draw lies between -9999998 and -1000000.
        /// The loop draws eleven times, and only the last draw is returned. GuardarVenta checks for
        /// a negative Numero before it assigns the real one.
        /// </summary>
        public decimal NumeroInicial()
        {
            try
            {
                decimal numero = 0;
                Random random = new Random();

                for (int x = 0; x <= 10; x++)
                {
                    numero = -1 * random.Next(1000000, 9999999);
                }
                return numero;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Loads the order whose header has EnProceso = 0, together with its lines. The header
        /// fields come from the first joined row, and every row, including the first, adds one
        /// item. With no matching row the shared objVenta becomes null and null is returned. If
        /// several headers have EnProceso = 0, the query has no limit and no grouping, so all their
        /// lines arrive in one result and are added to the same Venta.
        /// </summary>
        public Venta RetornarVentaEnProceso()
        {
            try
            {
                using (SQLiteConnection objCnn = D_GeneralBD.CreateConnectionLite2())
                {
                    objCnn.Open();
                    using (SQLiteCommand objCmd = new SQLiteCommand())
                    {
                        objCmd.Connection = objCnn;
                        string sql = "";
                        int c = 0;

                        sql = @"select *,vpr.precio as precioart from Ventaspedidos vp
                        inner join ventaspedidosrenglones vpr on vp.id=vpr.ventaid
                        
                      
                        where EnProceso=0";

                        objCmd.Connection = objCnn;
                        objCmd.CommandText = sql;
                        Producto producto = null;

                        // A fresh Venta replaces the shared field before reading, so items from an
                        // earlier load on this instance do not mix in.
                        objVenta = new Venta();
                        using (SQLiteDataReader objDR = objCmd.ExecuteReader())
                        {
                            // The first Read confirms that a row exists and positions the reader
                            // for the header fields. The do/while then uses that same row as the
                            // first item before it advances.
                            if (objDR.Read())
                            {
                                objVenta.Id = Convert.ToInt32(objDR["Id"]);
                                objVenta.ComprobanteTipo = Convert.ToInt32(objDR["ComprobanteTipo"]);
                                objVenta.ComprobanteTipo = Convert.ToInt32(objDR["ComprobanteTipo"]);
                                objVenta.CostoExento = Convert.ToDouble(objDR["CostoExento"]);
                                objVenta.CostoGravado = Convert.ToDouble(objDR["CostoGravado"]);
                                objVenta.Descuento = Convert.ToDouble(objDR["Descuento"]);
                                objVenta.EnProceso = Convert.ToBoolean(objDR["EnProceso"]);
                                objVenta.FechaDesde = Convert.ToDateTime(objDR["FechaDesde"]);
                                objVenta.FechaComprobante = Convert.ToDateTime(objDR["FechaComprobante"]);
                                objVenta.FechaRegistro = Convert.ToDateTime(objDR["FechaRegistro"]);
                                objVenta.Formulario = Convert.ToString(objDR["Formulario"]);
                                objVenta.ListaPrecioId = Convert.ToInt32(objDR["ListaPrecioId"]);
                                objVenta.MontoExento = Convert.ToDouble(objDR["MontoExento"]);
                                objVenta.MontoGravado = Convert.ToDouble(objDR["MontoGravado"]);
                                objVenta.Numero = Convert.ToDecimal(objDR["Numero"]);
                                objVenta.Cae = Convert.ToString(objDR["Cae"]);
                                do
                                {



                                    // The Producto gets "-" as its name and description texts,
                                    // plus the row's price and quantity; the other constructor
                                    // arguments are fixed defaults.
                                    producto = new Producto(

                                     Convert.ToString(objDR["articuloid"]),
                                         "-",
                                         Convert.ToDouble(objDR["precio"]),
                                         "-",
                                         true,
                                         0,
                                         Convert.ToDouble(objDR["Cantidad"]),
                                         false,
                                         0,
                                         0,
                                         0,
                                         0,
                                         "",
                                         ""
                                     );
                                    objVenta.AgregarItem(
                                        new ItemVenta(
                                            Convert.ToString(objDR["articuloid"]),
                                            producto,
                                            Convert.ToDouble(objDR["Cantidad"]), 0, 0, ""
                                            ));
                                    // c counts the items added so far, so Items[c] addresses the
                                    // entry just added. This holds as long as AgregarItem appends
                                    // exactly one entry per call. The assignments set quantity, id
                                    // and price again and add the Iva flag and percentage, which
                                    // the constructor calls did not receive.
                                    objVenta.Items[c].Cantidad = Convert.ToDouble(objDR["Cantidad"]);
                                    objVenta.Items[c].Producto.Id = Convert.ToString(objDR["articuloid"]); ;
                                    objVenta.Items[c].Producto.Precio = Convert.ToDouble(objDR["Precio"]);
                                    objVenta.Items[c].Producto.Iva = Convert.ToBoolean(objDR["Iva"]);
                                    objVenta.Items[c].Producto.PjeIva = Convert.ToDouble(objDR["PjeIva"]);
                                    c++;
                                } while (objDR.Read());
                            }
                            else
                            {
                                objVenta = null;
                            }
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                // Every failure, including a missing column or a NULL that a Convert call rejects,
                // reaches the caller as an ArgumentException with the original exception as
                // InnerException.
                throw new System.ArgumentException("Error al registrar la venta.", ex);
            }
            return objVenta;

        }

        /// <summary>
        /// Returns the localidad of the first cliente row whose codigocliente equals the argument.
        /// Rows whose codigoparticular contains "-2" anywhere are skipped, so "100-2" and "100-20"
        /// are both skipped while "100" is kept. The empty string comes back both when nothing
        /// matches and when the query fails, so a caller cannot tell the two apart.
        /// </summary>
        public string RetornarLocalidad(string ClienteId)
        {
            string resultado = "";
            try
            {
                using (SQLiteConnection objCnn = D_GeneralBD.CreateConnectionLite())
                {
                    objCnn.Open();
                    using (SQLiteCommand objCmd = new SQLiteCommand())
                    {
                        objCmd.Connection = objCnn;
                        string sql = "";
                        sql = "select localidad from cliente where codigocliente = @codigocliente and codigoparticular not like '%-2%'";
                        objCmd.Connection = objCnn;
                        objCmd.CommandText = sql;
                        objCmd.Parameters.AddWithValue("@codigocliente", ClienteId);



                        using (SQLiteDataReader objDR = objCmd.ExecuteReader())
                        {
                            if (objDR.Read())
                            {
                                resultado = Convert.ToString(objDR["localidad"]);
                            }

                        }
                    }
                }

                return resultado;
            }
            catch (Exception ex)
            {
                return resultado;
            }

        }

        /// <summary>
        /// Finds a client code by business name. The last five characters of the argument are cut
        /// off, and the rest is matched as a prefix of razonsocial. Example: "Almacen Sur-0001"
        /// becomes "Almacen Sur", which matches any razonsocial that starts with that text. An
        /// argument shorter than five characters makes Substring throw, and that, like a null
        /// argument or a query error, ends in the empty string.
        /// </summary>
        public string RetornarCliente(string ClienteId)
        {
            string resultado = "";
            try
            {
                using (SQLiteConnection objCnn = D_GeneralBD.CreateConnectionLite())
                {
                    objCnn.Open();
                    using (SQLiteCommand objCmd = new SQLiteCommand())
                    {
                        objCmd.Connection = objCnn;
                        string sql = "";
                        int Rcorte = 5;
                        ClienteId = ClienteId.Substring(0, ClienteId.Length - Rcorte);
                        // In SQLite, || concatenates strings, so the parameter gets a trailing %
                        // and becomes a prefix pattern. LIKE ignores ASCII case, and any % or _
                        // inside the argument also acts as a wildcard.
                        sql = "select codigoparticular from cliente where razonsocial like @razonsocial || '%' and codigoparticular not like '%-2%' ";
                        objCmd.Connection = objCnn;
                        objCmd.CommandText = sql;
                        objCmd.Parameters.AddWithValue("@razonsocial", ClienteId);



                        using (SQLiteDataReader objDR = objCmd.ExecuteReader())
                        {
                            if (objDR.Read())
                            {
                                resultado = Convert.ToString(objDR["codigoparticular"]);
                            }

                        }
                    }
                }

                return resultado;
            }
            catch (Exception ex)
            {
                return resultado;
            }

        }
        
        /// <summary>
        /// Returns the razonsocial of the first client whose codigoparticular starts with the
        /// argument, so "12" also matches "120" and "12-A". The query has no ORDER BY, so SQLite
        /// decides which match comes first. Codes containing "-2" are skipped, and no match or any
        /// error gives the empty string.
        /// </summary>
        public string RetornarClienteNombre(string ClienteId)
        {
            string resultado = "";
            try
            {
                using (SQLiteConnection objCnn = D_GeneralBD.CreateConnectionLite())
                {
                    objCnn.Open();
                    using (SQLiteCommand objCmd = new SQLiteCommand())
                    {
                        objCmd.Connection = objCnn;
                        string sql = "";
                        sql = "select razonsocial from cliente where codigoparticular like @codigoparticular || '%' and codigoparticular not like '%-2%' ";
                        objCmd.Connection = objCnn;
                        objCmd.CommandText = sql;
                        objCmd.Parameters.AddWithValue("@codigoparticular", ClienteId);



                        using (SQLiteDataReader objDR = objCmd.ExecuteReader())
                        {
                            if (objDR.Read())
                            {
                                resultado = Convert.ToString(objDR["razonsocial"]);
                            }

                        }
                    }
                }

                return resultado;
            }
            catch (Exception ex)
            {
                return resultado;
            }

        }
        /// <summary>
        /// Maps the client's codigovendedor to a three-character code. The listed seller codes give
        /// "001", "003" or "004", and any other value, including an empty or NULL one, gives "003".
        /// Example: "VEND07" gives "003" and "V 4" gives "004". With no matching client the empty
        /// string comes back unmapped, and a query error gives "000". This query matches
        /// codigoparticular exactly and does not skip "-2" codes.
        /// </summary>
        public string RetornarDeposito(string ClienteId)
        {
            string resultado = "";
            try
            {
                using (SQLiteConnection objCnn = D_GeneralBD.CreateConnectionLite())
                {
                    objCnn.Open();
                    using (SQLiteCommand objCmd = new SQLiteCommand())
                    {
                        objCmd.Connection = objCnn;
                        string sql = "";
                        sql = "select codigovendedor from cliente where codigoparticular = @codigoparticular";
                        objCmd.Connection = objCnn;
                        objCmd.CommandText = sql;
                        objCmd.Parameters.AddWithValue("@codigoparticular", ClienteId);



                        using (SQLiteDataReader objDR = objCmd.ExecuteReader())
                        {
                            if (objDR.Read())
                            {
                                resultado = Convert.ToString(objDR["codigovendedor"]);
                                switch (resultado)
                                {
                                    case "EN":
                                    case "VEND01":
                                    case "VEND02":
                                    case "MOSTRADOR":
                                    case "VEND03":
                                    case "VEND04":
                                    case "VEND05":
                                    case "PA":
                                    case "VEND06":
                                    case "VP1":
                                        resultado = "001";
                                        break;
                                    case "VEND07":
                                    case "VEND08":
                                    case "VEND09":
                                    case "COBMDP":
                                    case "TELEVENTAS":
                                    case "VTA 1":
                                        resultado = "003";
                                        break;
                                    case "V 1":
                                    case "V 2":
                                    case "V 3":
                                    case "V 4":
                                    case "V 5":
                                    case "V 6":
                                    case "V 10":
                                    case "V 11":
                                    case "V 12":
                                        resultado = "004";
                                        break;
                                    default:
                                        resultado = "003";
                                        break;
                                }
                            }
                           


                        }
                    }
                }

                return resultado;
            }
            catch (Exception ex)
            {
                resultado = "000";

                return resultado;
            }

        }
        /// <summary>
        /// Returns codigotransporte for an exact codigoparticular match. The empty string comes
        /// back when there is no match, when the column is NULL, or on any error.
        /// </summary>
        public string RetornarTransporte(string ClienteId)
        {
            string resultado = "";
            try
            {
                using (SQLiteConnection objCnn = D_GeneralBD.CreateConnectionLite())
                {
                    objCnn.Open();
                    using (SQLiteCommand objCmd = new SQLiteCommand())
                    {
                        objCmd.Connection = objCnn;
                        string sql = "";
                        sql = "select codigotransporte from cliente where codigoparticular = @codigoparticular";
                        objCmd.Connection = objCnn;
                        objCmd.CommandText = sql;
                        objCmd.Parameters.AddWithValue("@codigoparticular", ClienteId);



                        using (SQLiteDataReader objDR = objCmd.ExecuteReader())
                        {
                            if (objDR.Read())
                            {
                                resultado = Convert.ToString(objDR["codigotransporte"]);
                            }

                        }
                    }
                }

                return resultado;
            }
            catch (Exception ex)
            {
                return resultado;
            }

        }
        /// <summary>
        /// Returns the highest Ventaspedidos id as a double. It reads only the first row of a
        /// descending sort, and an empty table or a query error both give 0.
        /// </summary>
        public double RetornarVenta()
        {
            double resultado = 0;
            try
            {
                using (SQLiteConnection objCnn = D_GeneralBD.CreateConnectionLite2())
                {
                    objCnn.Open();
                    using (SQLiteCommand objCmd = new SQLiteCommand())
                    {
                        objCmd.Connection = objCnn;
                        string sql = "";
                        // Only the first row is read; the reader is disposed with the rest unread.
                        sql = "select id from Ventaspedidos vp order by id desc";
                        objCmd.Connection = objCnn;
                        objCmd.CommandText = sql;



                        using (SQLiteDataReader objDR = objCmd.ExecuteReader())
                        {
                            if (objDR.Read())
                            {
                                resultado = Convert.ToDouble(objDR["id"]);
                            }

                        }
                    }
                }

                return resultado;
            }
            catch (Exception ex)
            {
                return resultado;
            }

        }


        /// <summary>
        /// Walks every row, reading fixed column positions up to index 35, so each row needs at
        /// least 36 columns. Only column 19 is kept, and the value returned is column 19 of the
        /// last row. An empty table returns the empty string. On any error, for example a table
        /// with fewer columns, the exception message is returned in place of a result, so a message
        /// and a value arrive as the same string type.
        /// </summary>
        public string GetDataTable(DataTable DT)
        {

            try
            {
                string result = "";
                double cantidad;
                int x;
                cantidad = DT.Rows.Count;
                x = 0;
                for (x = 0; x < cantidad; x += 1)
                {

                    string Numero = DT.Rows[x][0].ToString();
                    string Transporte = DT.Rows[x][1].ToString();
                    string Vendedor = DT.Rows[x][2].ToString();
                    string Entrega = DT.Rows[x][3].ToString();
                    string Fecha = DT.Rows[x][4].ToString();
                    string Desde = DT.Rows[x][5].ToString();
                    string Codigo = DT.Rows[x][6].ToString();
                    string Descripcion = DT.Rows[x][7].ToString();
                    string UnidadMedida = DT.Rows[x][8].ToString();
                    string Precio = DT.Rows[x][9].ToString();
                    string Cantidad = DT.Rows[x][10].ToString();
                    string Descuento = DT.Rows[x][11].ToString();
                    string Total = DT.Rows[x][12].ToString();
                    string Localidad = DT.Rows[x][13].ToString();
                    string ClienteId = DT.Rows[x][14].ToString();
                    string Pedido = DT.Rows[x][15].ToString();
                    string Sesion = DT.Rows[x][16].ToString();
                    string Hasta = DT.Rows[x][17].ToString();
                    string RazonSocial = DT.Rows[x][18].ToString();
                    result = DT.Rows[x][19].ToString();
                    string Subtotal = DT.Rows[x][20].ToString();
                    string Stock = DT.Rows[x][21].ToString();
                    string comprobanteTipo = DT.Rows[x][25].ToString();
                    string impneto = DT.Rows[x][27].ToString();
                    string imptotal = DT.Rows[x][28].ToString();
                    string Ventaid = DT.Rows[x][35].ToString();
                    string impiva = DT.Rows[x][33].ToString();


                }

                return result;
            }
            catch (Exception ex)
            {
                string mensaje = ex.Message;
                return mensaje;
            }
        }

        /// <summary>
        /// Writes the table as one new VentasPedidos header plus one VentasPedidosrenglones row per
        /// table row, and every line uses the id of the header inserted on the first pass. Values
        /// are taken by column position, and the AddWithValue calls, not the local names, decide
        /// which position feeds which column. The return value is column 19 of the last row, or the
        /// exception message on failure.
        /// </summary>
        public string SaveDataTable(DataTable DT)
        {

            try
            {
                string result = "";

                double cantidad;
                int x;
                string ventaid;
                string ClienteId;
                string Stock;
                string Subtotal;
                cantidad = DT.Rows.Count;
                x = 0;
                ventaid = "";
                x = 0;

                for (x = 0; x < cantidad; x += 1)
                {

                    string Numero = DT.Rows[x][0].ToString();
                    string Transporte = DT.Rows[x][1].ToString();
                    string Vendedor = DT.Rows[x][2].ToString();
                    string Entrega = DT.Rows[x][3].ToString();
                    string Fecha = DT.Rows[x][4].ToString();
                    string Desde = DT.Rows[x][5].ToString();
                    string Codigo = DT.Rows[x][6].ToString();
                    string Descripcion = DT.Rows[x][7].ToString();
                    string UnidadMedida = DT.Rows[x][8].ToString();
                    string Precio = DT.Rows[x][9].ToString();
                    string Cantidad = DT.Rows[x][10].ToString();
                    string Descuento = DT.Rows[x][11].ToString();
                    string Total = DT.Rows[x][12].ToString();
                    string Localidad = DT.Rows[x][13].ToString();
                    ClienteId = DT.Rows[x][14].ToString();
                    string Pedido = DT.Rows[x][15].ToString();
                    string Sesion = DT.Rows[x][16].ToString();
                    string Hasta = DT.Rows[x][17].ToString();
                    string RazonSocial = DT.Rows[x][18].ToString();
                    result = DT.Rows[x][19].ToString();
                    Subtotal = DT.Rows[x][20].ToString();
                    Stock = DT.Rows[x][21].ToString();
                    string comprobanteTipo = DT.Rows[x][25].ToString();
                    string impneto = DT.Rows[x][27].ToString();
                    string imptotal = DT.Rows[x][28].ToString();
                    string Ventaid = DT.Rows[x][35].ToString();
                    string impiva = DT.Rows[x][33].ToString();

                    using (SQLiteConnection objCnn = D_GeneralBD.CreateConnectionLite2())
                    {
                        objCnn.Open();
                        using (SQLiteCommand objCmd = new SQLiteCommand())
                        {
                            string sql = "";
                            // Only the first pass inserts the header; ventaid keeps its id for the
                            // later passes. The header is written with EnProceso = 1 and
                            // ComprobanteTipo = 1. Numero comes from column 1, FechaComprobante
                            // from column 13 and Total from column 3.
                            if (x == 0)
                            {
                                sql = " Insert Into VentasPedidos (Numero,FechaComprobante,EnProceso,Total,ComprobanteTipo)Values(@Numero,@FechaComprobante,1,@Total,@ComprobanteTipo);SELECT last_insert_rowid()";
                                objCmd.CommandText = sql;
                                objCmd.Connection = objCnn;

                                objCmd.CommandText = sql;
                                objCmd.Parameters.AddWithValue("@Numero", Transporte);
                                objCmd.Parameters.AddWithValue("@FechaComprobante", Localidad);
                                objCmd.Parameters.AddWithValue("@Total", Entrega);
                                objCmd.Parameters.AddWithValue("@ComprobanteTipo", 1);

                                // The trailing SELECT last_insert_rowid() makes ExecuteScalar
                                // return the new header id, which is kept as text and bound as a
                                // string for every line.
                                ventaid = Convert.ToString(objCmd.ExecuteScalar());
                            }
                        }
                    }

                    // Each row opens its own connection, and no transaction spans the loop, so
                    // rows already inserted remain if a later row fails.
                    using (SQLiteConnection objCnn = D_GeneralBD.CreateConnectionLite2())
                    {
                        objCnn.Open();
                        using (SQLiteCommand objCmd = new SQLiteCommand())
                        {
                            string sql = "";

                            sql = "INSERT into VentasPedidosrenglones (VentaId, ArticuloId, Cantidad, Precio,Costo,Iva,PjeDescuento,PjeIva,Nombre,Stock) VALUES (@VentaId,@ArticuloId,@Cantidad,@precio,@costo,@iva,@PjeDescuento,@PjeIva,@Nombre,@stock)";
                            objCmd.CommandText = sql;

                            objCmd.Connection = objCnn;

                            // ArticuloId comes from column 25, Cantidad from 27, Precio from 28,
                            // Stock from 33 and Nombre from 35. Costo, Iva, PjeIva and
                            // PjeDescuento are written as 0.
                            objCmd.Parameters.AddWithValue("@VentaId", ventaid);
                            objCmd.Parameters.AddWithValue("@ArticuloId", comprobanteTipo);
                            objCmd.Parameters.AddWithValue("@Cantidad", impneto);
                            objCmd.Parameters.AddWithValue("@precio", imptotal);
                            objCmd.Parameters.AddWithValue("@PjeDescuento", 0);
                            objCmd.Parameters.AddWithValue("@costo", 0);
                            objCmd.Parameters.AddWithValue("@Iva", 0);
                            objCmd.Parameters.AddWithValue("@PjeIva", 0);
                            objCmd.Parameters.AddWithValue("@Nombre", Ventaid);
                            objCmd.Parameters.AddWithValue("@stock", impiva);
                            // The INSERT has no SELECT after it, so the value ExecuteScalar
                            // returns is discarded.
                            objCmd.ExecuteScalar();
                        }
                    }


                }

                return result;
            }
            catch (Exception ex)
            {
                string mensaje = ex.Message;
                return mensaje;
            }
        }
        /// <summary>
        /// Runs any SQL text on the Lite2 database and loads the full result into a DataTable.
        /// Exceptions are caught and dropped, and the table is returned as it stood, usually empty
        /// with no columns, so an empty result and a failure look alike to the caller.
        /// </summary>
        public DataTable GetDTLite2(string sql)
        {

            DataTable DT = new DataTable();

            try
            {
                SQLiteConnection objCnn = Kiosco.Datos.D_GeneralBD.CreateConnectionLite2();
                objCnn.Open();
                SQLiteCommand objCmd = new SQLiteCommand(objCnn);
                objCmd.CommandText = sql;
                SQLiteDataReader DR = objCmd.ExecuteReader();

                // DataTable.Load reads the reader to its end and builds the columns from its
                // schema.
                DT.Load(DR);
                DR.Close();
                objCnn.Close();
            }
            catch (Exception ex)
            {


            }
            return DT;
        }
        /// <summary>
        /// Opens a new connection on each call and stores it and the command in the fields. The
        /// reader it returns is created with CommandBehavior.CloseConnection, so closing or
        /// disposing the reader closes the connection, and the caller owns the reader. A
        /// SQLiteException, including one raised while opening, gives null; other exceptions
        /// propagate. Each call replaces the fields, so they refer only to the latest command.
        /// </summary>
        public SQLiteDataReader GetDRLite2(string strsql)
        {
            try
            {
                oCnnLite = D_GeneralBD.CreateConnectionLite2();
                oCmdLite = new SQLiteCommand(strsql, oCnnLite);
                oCmdLite.Connection.Open();
                return oCmdLite.ExecuteReader(CommandBehavior.CloseConnection);
            }
            catch (SQLiteException)
            {

                return null;
            }
        }
        /// <summary>
        /// Returns a reader over one order joined to its lines, filtered on VentaId. The ClienteId
        /// column comes from the argument, not from the table. The argument is inserted as a SQL
        /// string literal with each ' doubled, and null becomes an empty literal; for example A'B
        /// becomes 'A''B'. The reader comes from GetDRLite2, so it is null after a SQLite error,
        /// and the caller must close it.
        /// </summary>
        public SQLiteDataReader RetornarVentaDR(double ventaID, string ClienteId)
        {


            string sql = @"select vp.Id, Numero,FechaComprobante,Total,EnProceso,usuarioId,ListaPrecioId,MontoExento,cae,MontoGravado,CostoExento,Descuento
,CostoGravado,FechaRegistro,Fechadesde,FechaHasta,sesiones,Formulario,ComprobanteTipo, '" + (ClienteId ?? "").Replace("'", "''") + "' as ClienteId,EnUso,Observaciones,MontoIvaInscripto,MontoIvaNoInscripto,FormaPagoId,cast(ArticuloId as text)as ArticuloId ,VentaId,Cantidad,Precio,PjeDescuento,Costo,PjeIva,Iva,stock,avisado,Nombre from Ventaspedidos vp  inner join ventaspedidosrenglones vpr on vp.id=vpr.ventaid where VentaId=" + ventaID;



            return GetDRLite2(sql);

        }
        /// <summary>
        /// Loads one order by header id into a fresh shared Venta. An id of 0 is rejected before
        /// the try block, so that ArgumentException reaches the caller unwrapped. An id with no
        /// joined rows returns an empty Venta rather than null, unlike RetornarVentaEnProceso. A
        /// header with no lines also returns empty, because the join is inner. The cost, amount and
        /// discount fields are set to 0 instead of being read.
        /// </summary>
        public Venta RetornarVenta(double ventaId)
        {
            if (ventaId == 0)
            {
                throw new System.ArgumentException("La venta no contiene ningún ítem.");
            }
            try
            {
                using (SQLiteConnection objCnn = D_GeneralBD.CreateConnectionLite2())
                {
                    objCnn.Open();
                    using (SQLiteCommand objCmd = new SQLiteCommand())
                    {
                        objCmd.Connection = objCnn;
                        string sql = "";
                        int c = 0;

                        // cast(ArticuloId as text) makes the reader return article ids as strings,
                        // matching the string id the Producto uses.
                        sql = @"select vp.Id, Numero,FechaComprobante,Total,EnProceso,usuarioId,ListaPrecioId,MontoExento,cae,MontoGravado,CostoExento,Descuento
,CostoGravado,FechaRegistro,Fechadesde,FechaHasta,sesiones,Formulario,ComprobanteTipo,ClienteId,EnUso,Observaciones,
MontoIvaInscripto,MontoIvaNoInscripto,FormaPagoId,cast(ArticuloId as text)as ArticuloId ,VentaId,Cantidad,Precio,PjeDescuento,Costo,PjeIva,Iva,stock,
avisado,Nombre from Ventaspedidos vp
                        inner join ventaspedidosrenglones vpr on vp.id=vpr.ventaid
                       
                      
                        where vp.id=" + ventaId + "";

                        objCmd.Connection = objCnn;
                        objCmd.CommandText = sql;
                        Producto producto = null;

                        // The field is replaced before the query runs, so when no row matches it
                        // holds an empty Venta rather than an earlier order.
                        objVenta = new Venta();
                        using (SQLiteDataReader objDR = objCmd.ExecuteReader())
                        {
                            if (objDR.Read())
                            {
                                // ClienteId must hold a value that converts to int; a NULL or
                                // non-numeric value throws and surfaces as the wrapped
                                // ArgumentException below.
                                objVenta.ClienteId = Convert.ToInt32(objDR["ClienteId"]);
                                objVenta.Id = Convert.ToInt32(objDR["Id"]);
                                objVenta.ComprobanteTipo = Convert.ToInt32(objDR["ComprobanteTipo"]);
                                objVenta.CostoExento = 0;
                                objVenta.CostoGravado = 0;
                                objVenta.Descuento = 0;
                                objVenta.EnProceso = Convert.ToBoolean(objDR["EnProceso"]);
                                objVenta.FechaDesde = Convert.ToDateTime(objDR["FechaDesde"]);
                                objVenta.FechaComprobante = Convert.ToDateTime(objDR["FechaComprobante"]);
                                objVenta.FechaRegistro = Convert.ToDateTime(objDR["FechaRegistro"]);
                                objVenta.Formulario = Convert.ToString(objDR["Formulario"]);
                                objVenta.ListaPrecioId = Convert.ToInt32(objDR["ListaPrecioId"]);
                                objVenta.MontoExento = 0;
                                objVenta.MontoGravado = 0;
                                objVenta.Numero = Convert.ToDecimal(objDR["Numero"]);
                                objVenta.Cae = Convert.ToString(objDR["Cae"]);
                                do
                                {
                                    producto = new Producto(

                                     Convert.ToString(objDR["ArticuloId"]),
                                         "-",
                                         Convert.ToDouble(objDR["precio"]),
                                         "-",
                                         true,
                                         0,
                                         Convert.ToDouble(objDR["Cantidad"]),
                                         false,
                                         0,
                                         0,
                                         0,
                                         0,
                                         "",
                                         ""
                                     );
                                    objVenta.AgregarItem(
                                        new ItemVenta(
                                            Convert.ToString(objDR["ArticuloId"]),
                                            producto,
                                            Convert.ToDouble(objDR["Cantidad"]), 0, 0, ""
                                            ));
                                    objVenta.Items[c].Cantidad = Convert.ToDouble(objDR["Cantidad"]);
                                    objVenta.Items[c].Producto.Id = Convert.ToString(objDR["ArticuloId"]); ;
                                    objVenta.Items[c].Producto.Precio = Convert.ToDouble(objDR["Precio"]);
                                    objVenta.Items[c].Producto.Iva = Convert.ToBoolean(objDR["Iva"]);
                                    objVenta.Items[c].Producto.PjeIva = Convert.ToDouble(objDR["PjeIva"]);
                                    // Each item gets the name "-", and PorOtrasMarcas is taken
                                    // from the avisado column, which ConfirmarVenta writes from
                                    // the same property.
                                    objVenta.Items[c].Producto.Nombre = "-";
                                    objVenta.Items[c].Producto.PorOtrasMarcas = Convert.ToString(objDR["avisado"]);
                                    c++;
                                } while (objDR.Read());
                            }
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                throw new System.ArgumentException("Error al registrar la venta.", ex);
            }
            return objVenta;
        }

        /// <summary>
        /// Returns an unopened MySQL connection. A server value of "1" selects the first connection
        /// string, and any other value, including null, selects the second. The caller opens and
        /// disposes it, as RetornarVentaMysql does with a using block.
        /// </summary>
        public static MySql.Data.MySqlClient.MySqlConnection CreateConnectionMySql(string server)
        {
            string sCadenaConexion = "";
            if (server == "1")
            {
                sCadenaConexion = "Server=db1.example; Database=ventas_db1;Uid=app_user; Pwd=<password>";
                sCadenaConexion = "Server=db1.example; Database=ventas_db1;Uid=app_user; Pwd=<password>";
            }
            else
            {
                sCadenaConexion = "Server=db2.example; Database=ventas_db2;Uid=app_user; Pwd=<password>";
            }
            MySql.Data.MySqlClient.MySqlConnection MySqlConn = new MySql.Data.MySqlClient.MySqlConnection(sCadenaConexion);
            return MySqlConn;
        }

        /// <summary>
        /// Loads a comprobante by number and type from the MySQL server named by server, joining
        /// cabeza_comprobantes to its cuerpo_comprobantes lines and its caeafip record. ds is
        /// reduced to "1", and every other value becomes "2". Each result row overwrites the header
        /// fields and adds one item, so the header ends up with the last row's values, and lines
        /// arrive ordered by codigoparticular. When no rows come back, a fresh empty Venta is
        /// returned.
        /// </summary>
        public Venta RetornarVentaMysql(string numero, string tipo, string server, string ds)
        {

            try
            {
                switch (ds)
                {
                    case "1":
                        ds = "1";
                        break;
                    default:
                        ds = "2";
                        break;
                }
                // The using blocks dispose the connection, command and reader even when a
                // conversion throws partway through the rows.
                using (MySql.Data.MySqlClient.MySqlConnection objCnn = CreateConnectionMySql(server))
                {
                    objCnn.Open();
                    using (MySql.Data.MySqlClient.MySqlCommand objCmd = new MySql.Data.MySqlClient.MySqlCommand())
                    {
                        objCmd.Connection = objCnn;
                        string sql = "";
                        int c = 0;

                        // Both joins are written as LEFT JOIN, but the WHERE conditions on vpr
                        // columns drop any header without a line of the same number and type. Only
                        // comprobantes with at least one line come back.
                        sql = @"select   cae.impneto,vp.descuentoporcentaje,vp.descuentomonto,vp.iva1,vp.iva2,imptrib,cae.imptotal,vp.total,
                        vp.codigocliente,vp.razonsocial,vp.direccion,vp.comentarios,vp.cuentacorriente,vp.fechacomprobante,vp.fechavencimiento,
                        vp.cuit,vp.tipocomprobante,cae,vencimientocae,codigotransporte,tipoiva,vp.numerocomprobante,
                        vpr.cantidad,vpr.descripcion,vpr.codigoarticulo,vpr.preciounitario,vpr.codigoparticular,vpr.descuento,vpr.porcentajeiva
                        from cabeza_comprobantes vp
                        left join cuerpo_comprobantes vpr on vp.numerocomprobante  =vpr.numerocomprobante
                        left join caeafip cae on cae.numerocomprobante=vp.numerocomprobante
                        where  vp.numerocomprobante=@numero  and vp.tipocomprobante=@tipo and vpr.numerocomprobante=@numero and vpr.tipocomprobante=@tipo";
                        // With ds "2" the cae conditions likewise keep only rows that have a
                        // caeafip record. With ds "1" a missing record leaves the cae columns
                        // NULL, and the empty-string checks below handle that.
                        if (ds == "2")
                        {
                            sql = sql + " and  cae.numerocomprobante=@numero and cae.tipocomprobante=@tipo";
                        }
                        sql = sql + " order by vpr.codigoparticular asc";

                        objCmd.Connection = objCnn;
                        objCmd.CommandText = sql;
                        // @numero and @tipo each appear more than once in the text, and one named
                        // parameter serves every occurrence.
                        objCmd.Parameters.AddWithValue("@numero", numero);
                        objCmd.Parameters.AddWithValue("@tipo", tipo);
                        Producto producto = null;

                        objVenta = new Venta();
                        using (MySql.Data.MySqlClient.MySqlDataReader objDR = objCmd.ExecuteReader())
                        {
                            while (objDR.Read())
                            {
                                objVenta.codigocliente = objDR["codigocliente"].ToString();
                                objVenta.tipocomprobante = Convert.ToString(objDR["tipocomprobante"]);
                                objVenta.vpdescuentoporcentaje = Convert.ToString(objDR["descuentoporcentaje"]);
                                objVenta.vpdescuentomonto = Convert.ToDouble(objDR["descuentomonto"]);
                                // A NULL from the left join comes back as DBNull, whose ToString
                                // is the empty string, so a missing CAE net amount becomes 0.
                                if (objDR["impneto"].ToString() == "")
                                {
                                    objVenta.caeimpneto = 0;
                                }
                                else
                                {
                                    objVenta.caeimpneto = Convert.ToDouble(objDR["impneto"]);
                                }
                                objVenta.vpIva1 = Convert.ToDouble(objDR["iva1"]);
                                objVenta.vpIva2 = Convert.ToDouble(objDR["iva2"]);
                                if (objDR["imptrib"].ToString() == "")
                                {
                                    objVenta.caeimptrib = 0;
                                }
                                else
                                {
                                    objVenta.caeimptrib = Convert.ToDouble(objDR["imptrib"]);
                                }
                                // Without a CAE total, the header's total is used. Example:
                                // imptotal NULL and total 1500.50 give caeimptotal 1500.50.
                                if (objDR["imptotal"].ToString() == "")
                                {
                                    objVenta.caeimptotal = Convert.ToDouble(objDR["total"]);
                                }
                                else
                                {
                                    objVenta.caeimptotal = Convert.ToDouble(objDR["imptotal"]);
                                }

                                objVenta.Numero = Convert.ToDecimal(objDR["numerocomprobante"]);
                                objVenta.vprazonsocial = Convert.ToString(objDR["razonsocial"]);
                                objVenta.vpdireccion = Convert.ToString(objDR["direccion"]);
                                objVenta.Observaciones = Convert.ToString(objDR["comentarios"]);
                                objVenta.vpcuentacorriente = Convert.ToString(objDR["cuentacorriente"]);
                                objVenta.vpcuit = Convert.ToString(objDR["cuit"]);
                                objVenta.vpcodigotransporte = Convert.ToString(objDR["codigotransporte"]);
                                objVenta.Cae = Convert.ToString(objDR["cae"]);
                                // The CAE expiry is read only when imptotal is present, taking
                                // that column as the sign that the caeafip row joined; otherwise
                                // caevencimiento keeps the value it already had.
                                if (objDR["imptotal"].ToString() != "")
                                {
                                    objVenta.caevencimiento = Convert.ToDateTime(objDR["vencimientocae"]);
                                }
                                objVenta.FechaComprobante = Convert.ToDateTime(objDR["fechacomprobante"]);
                                objVenta.tipoiva = Convert.ToString(objDR["tipoiva"]);

                                // The Producto id and name come from codigoparticular and
                                // descripcion, while the ItemVenta below is keyed by
                                // codigoarticulo.
                                producto = new Producto(

                                 Convert.ToString(objDR["codigoparticular"]),
                                     Convert.ToString(objDR["descripcion"]),
                                     Convert.ToDouble(objDR["preciounitario"]),
                                     "-",
                                     true,
                                     0,
                                     Convert.ToDouble(objDR["Cantidad"]),
                                     false,
                                     0,
                                     0,
                                     0,
                                     0,
                                     "",
                                     ""
                                 );
                                objVenta.AgregarItem(
                                    new ItemVenta(
                                        Convert.ToString(objDR["codigoarticulo"]),
                                        producto,
                                        Convert.ToDouble(objDR["Cantidad"]), 0, 0, ""
                                        ));
                                // As in the SQLite loaders, Items[c] relies on AgregarItem
                                // appending one entry per call. Iva is set to false here, while
                                // PjeIva and PjeDescuento are read from porcentajeiva and
                                // descuento.
                                objVenta.Items[c].Cantidad = Convert.ToDouble(objDR["Cantidad"]);
                                objVenta.Items[c].Producto.Id = Convert.ToString(objDR["codigoparticular"]);
                                objVenta.Items[c].Producto.Precio = Convert.ToDouble(objDR["preciounitario"]);
                                objVenta.Items[c].Producto.Iva = false;
                                objVenta.Items[c].Producto.PjeIva = Convert.ToDouble(objDR["porcentajeiva"]);
                                objVenta.Items[c].Producto.Nombre = Convert.ToString(objDR["descripcion"]);
                                objVenta.Items[c].Producto.PjeDescuento = Convert.ToDouble(objDR["descuento"]);
                                c++;
                            }
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                throw new System.ArgumentException("Error al registrar la venta.", ex);
            }
            return objVenta;
        }
        /// <summary>
        /// Writes the Venta's header fields onto its existing Ventaspedidos row and inserts its
        /// items as lines, all on one connection. A Venta with no items is rejected before the try
        /// block with an unwrapped ArgumentException; other failures are wrapped. The header
        /// statement is an UPDATE, so the row must already exist, as it does after IniciarVenta; an
        /// id with no row changes nothing and raises no error.
        /// </summary>
        public void ConfirmarVenta(Venta venta)
        {
            if (venta.Items.Count.Equals(0))
            {
                throw new System.ArgumentException("La venta no contiene ningún ítem.");
            }
            try
            {
                using (SQLiteConnection objCnn = D_GeneralBD.CreateConnectionLite2())
                {
                    objCnn.Open();
                    using (SQLiteCommand objCmd = new SQLiteCommand())
                    {
                        objCmd.Connection = objCnn;
                        string sql = "";
                        string _lastid = "";


                        //Al confirmar la venta
                        sql = @"Update Ventaspedidos
                        set numero=@Numero,                          
                        FechaComprobante=@fechaComprobante,
                        total=@total,                
                        EnProceso=@EnProceso,
                        UsuarioId=@UsuarioId,
                        ListaPrecioId=@ListaPrecioId,
                        MontoExento=@MontoExento,
                        MontoGravado=@MontoGravado,
                        CostoExento=@CostoExento,
                        CostoGravado=@CostoGravado,
                        MontoIvaInscripto=@MontoIvaInscripto,
                        MontoIvaNoInscripto=@MontoIvaNoInscripto,
                        Descuento=@Descuento,
                        FechaRegistro=@FechaRegistro,
                        Formulario=@Formulario,
                        ComprobanteTipo=@ComprobanteTipo,
                        formapagoid=@formapagoid,
                        sesiones=@sesiones,
                        fechadesde=@fechadesde,
                        fechahasta=@fechahasta,
                        ClienteId=@Clienteid 
                        where id=@codigo";

                        objCmd.CommandText = sql;
                        objCmd.Parameters.AddWithValue("@Numero", venta.Numero);
                        objCmd.Parameters.AddWithValue("@EnProceso", venta.EnProceso);
                        objCmd.Parameters.AddWithValue("@FechaComprobante", venta.FechaComprobante);
                        // The stored total is whatever venta.Total(venta) computes from the Venta
                        // at this moment; SQL does no summing.
                        objCmd.Parameters.AddWithValue("@total", venta.Total(venta));
                        objCmd.Parameters.AddWithValue("@UsuarioId", venta.UsuarioId);
                        // Id and Codigo are made to agree before the id parameter is bound.
                        // Example: Id 0 and Codigo 57 give Id 57, and the update targets row 57;
                        // Id 40 and Codigo 0 give Codigo 40.
                        if (venta.Id == 0) { venta.Id = venta.Codigo; }
                        if (venta.Codigo == 0) { venta.Codigo = Convert.ToInt32(venta.Id); }
                        objCmd.Parameters.AddWithValue("@codigo", venta.Id);
                        objCmd.Parameters.AddWithValue("@ClienteId", venta.ClienteId);
                        objCmd.Parameters.AddWithValue("@ListaPrecioId", venta.ListaPrecioId);
                        objCmd.Parameters.AddWithValue("@MontoExento", venta.MontoExento);
                        objCmd.Parameters.AddWithValue("@MontoGravado", venta.MontoGravado);
                        objCmd.Parameters.AddWithValue("@CostoExento", venta.CostoExento);
                        objCmd.Parameters.AddWithValue("@CostoGravado", venta.CostoGravado);
                        objCmd.Parameters.AddWithValue("@FechaRegistro", venta.FechaRegistro);
                        objCmd.Parameters.AddWithValue("@fechadesde", venta.FechaDesde);
                        objCmd.Parameters.AddWithValue("@fechahasta", venta.FechaHasta);
                        objCmd.Parameters.AddWithValue("@sesiones", venta.Sesiones);
                        objCmd.Parameters.AddWithValue("@Formulario", venta.Formulario);
                        objCmd.Parameters.AddWithValue("@ComprobanteTipo", venta.ComprobanteTipo);
                        objCmd.Parameters.AddWithValue("@Descuento", venta.Descuento);
                        objCmd.Parameters.AddWithValue("@MontoIvaInscripto", venta.MontoIvaInscripto);
                        objCmd.Parameters.AddWithValue("@MontoIvaNoInscripto", venta.MontoIvaNoInscripto);
                        objCmd.Parameters.AddWithValue("@formapagoid", venta.FormaPagoId);
                        objCmd.ExecuteNonQuery();

                        foreach (ItemVenta item in venta.Items)
                        {
                            sql = "Select Count(*) from VentasPedidosrenglones where ventaid=@VentaId and ArticuloId=@ArticuloId";
                            objCmd.CommandText = sql;
                            objCmd.Parameters.AddWithValue("@VentaId", venta.Id);
                            objCmd.Parameters.AddWithValue("@ArticuloId", item.Producto.Id);
                            objCmd.Parameters.AddWithValue("@Cantidad", item.Producto.Cantidad);
                            objCmd.Parameters.AddWithValue("@Nombre", item.Producto.Nombre);
                            int res = Convert.ToInt32(objCmd.ExecuteScalar());

                            // The trailing SELECT last_insert_rowid() makes ExecuteScalar return
                            // the id of the line just inserted, and that id is written to
                            // item.Codigo.
                            sql = "INSERT into VentasPedidosrenglones (VentaId, ArticuloId, Cantidad, Precio,Costo,Iva,PjeDescuento,PjeIva,Nombre,Stock,avisado) VALUES (@VentaId,@ArticuloId,@Cantidad,@precio,@costo,@iva,@PjeDescuento,@PjeIva,@Nombre,@stock,@avisado);SELECT last_insert_rowid()";
                            objCmd.CommandText = sql;
                            objCmd.Parameters.AddWithValue("@VentaId", venta.Id);
                            objCmd.Parameters.AddWithValue("@ArticuloId", item.Producto.Id);
                            objCmd.Parameters.AddWithValue("@Cantidad", item.Producto.Cantidad);
                            objCmd.Parameters.AddWithValue("@precio", item.Producto.Precio);
                            objCmd.Parameters.AddWithValue("@PjeDescuento", item.Producto.PjeDescuento);
                            objCmd.Parameters.AddWithValue("@costo", item.Producto.Costo);
                            objCmd.Parameters.AddWithValue("@Iva", item.Producto.Iva);
                            objCmd.Parameters.AddWithValue("@PjeIva", item.Producto.PjeIva);
                            objCmd.Parameters.AddWithValue("@Nombre", item.Producto.Nombre);
                            objCmd.Parameters.AddWithValue("@stock", item.Producto.Stock);
                            objCmd.Parameters.AddWithValue("@avisado", item.Producto.PorOtrasMarcas);
                            _lastid = Convert.ToString(objCmd.ExecuteScalar());
                            item.Codigo = _lastid;
                        }
                    }


                }
            }
            catch (Exception ex)
            {
                throw new System.ArgumentException("Error al registrar la venta.", ex);
            }
        }

        #region Serialize
        /// <summary>
        /// Turns every remaining row of the reader into a dictionary keyed by column name; the
        /// column names are read once, before the first row. The reader is read to its end but not
        /// closed, so closing stays with the caller. Two columns with the same name make
        /// Dictionary.Add throw an ArgumentException.
        /// </summary>
        public IEnumerable<Dictionary<string, object>> Serialize(SQLiteDataReader reader)
        {
            var results = new List<Dictionary<string, object>>();
            var cols = new List<string>();
            for (int i = 0; i < reader.FieldCount; i++)
                cols.Add(reader.GetName(i));

            while (reader.Read())
                results.Add(SerializeRow(cols, reader));

            return results;
        }

        /// <summary>
        /// Values are stored as the provider returns them, so a SQL NULL appears as DBNull.Value.
        /// </summary>
        private Dictionary<string, object> SerializeRow(IEnumerable<string> cols,
                                                        SQLiteDataReader reader)
        {
            var result = new Dictionary<string, object>();
            foreach (var col in cols)
                result.Add(col, reader[col]);
            return result;
        }
        #endregion
        /// <summary>
        /// Serializes all rows left in the reader, for example one from RetornarVentaDR, as a JSON
        /// array of objects and writes it to a fixed file path. The reader is left open. Failures
        /// come back as an ArgumentException wrapping the original, including a null reader such as
        /// GetDRLite2 returns after a SQLite error, or a path that cannot be written.
        /// </summary>
        public void GuardarVentaJson(SQLiteDataReader venta)
        {
            try
            {
                string json = string.Empty;
                var dictionaryList = Serialize(venta);
                json = Newtonsoft.Json.JsonConvert.SerializeObject(dictionaryList);
                var path = @"c:\Lupa\pedido.json";

                // WriteAllText creates the file or replaces its whole content, and it throws if
                // the directory does not exist.
                System.IO.File.WriteAllText(path, json);
            }
            catch (Exception ex)
            {
                throw new ArgumentException("Error al registrar la venta.", ex);
            }
        }
        /// <summary>
        /// Stores the current client in the clientes table of the Lite2 database. The statement has
        /// no WHERE, so every existing row gets this cuit and razonsocial, and an empty table stays
        /// empty. clienteid goes into the cuit column, which getCliente reads back. There is no try
        /// block, so exceptions reach the caller as raised.
        /// </summary>
        public void GuardarCliente(string clienteid, string Razonsocial)
        {
            string sql = "";
            sql = "update clientes set cuit=@cuit, RazonSocial=@Razonsocial ";
            using (SQLiteConnection objCnn = D_GeneralBD.CreateConnectionLite2())
            {
                objCnn.Open();
                using (SQLiteCommand objCmd = new SQLiteCommand())
                {
                    objCmd.Connection = objCnn;
                    objCmd.CommandText = sql;


                    objCmd.Parameters.AddWithValue("@cuit", clienteid);
                    objCmd.Parameters.AddWithValue("@Razonsocial", Razonsocial);

                    objCmd.ExecuteNonQuery();
                }
            }
        }
        /// <summary>
        /// Returns the cuit of the first clientes row, which is the value GuardarCliente writes, or
        /// the empty string when the table is empty. Exceptions are not caught.
        /// </summary>
        public string getCliente()
        {
            string sql;
            string clienteid = "";
            using (SQLiteConnection objCnn = D_GeneralBD.CreateConnectionLite2())
            {
                objCnn.Open();
                using (SQLiteCommand objCmd = new SQLiteCommand())
                {
                    sql = "select cuit from clientes";
                    objCmd.Connection = objCnn;
                    objCmd.CommandText = sql;

                    using (SQLiteDataReader objDR = objCmd.ExecuteReader())
                    {
                        if (objDR.Read())
                        {
                            clienteid = Convert.ToString(objDR["cuit"]);
                        }
                    }
                }
            }

            return clienteid;
        }
        /// <summary>
        /// Looks up codigovendedor in a table named clientes through CreateConnectionLite, while
        /// the Retornar lookups above query the cliente table. The argument variable doubles as the
        /// result, so with no matching row the input code itself comes back, and a NULL column
        /// gives the empty string. Unlike RetornarDeposito, the value is returned without mapping.
        /// </summary>
        public string getDeposito(string clienteid)
        {
            string sql;
            using (SQLiteConnection objCnn = D_GeneralBD.CreateConnectionLite())
            {
                objCnn.Open();
                using (SQLiteCommand objCmd = new SQLiteCommand())
                {
                    sql = "select codigovendedor from clientes where codigoparticular=@codigoparticular";
                    objCmd.Connection = objCnn;
                    objCmd.CommandText = sql;
                    objCmd.Parameters.AddWithValue("@codigoparticular", clienteid);

                    using (SQLiteDataReader objDR = objCmd.ExecuteReader())
                    {
                        if (objDR.Read())
                        {
                            clienteid = Convert.ToString(objDR["codigovendedor"]);
                        }
                    }
                }
            }

            return clienteid;
        }

        /// <summary>
        /// Returns the razonsocial of the first clientes row, which GuardarCliente writes next to
        /// the cuit, or the empty string if there is none.
        /// </summary>
        public string getNombre()
        {
            string sql;
            string clienteid = "";
            using (SQLiteConnection objCnn = D_GeneralBD.CreateConnectionLite2())
            {
                objCnn.Open();
                using (SQLiteCommand objCmd = new SQLiteCommand())
                {
                    sql = "select razonsocial from clientes";
                    objCmd.Connection = objCnn;
                    objCmd.CommandText = sql;

                    using (SQLiteDataReader objDR = objCmd.ExecuteReader())
                    {
                        if (objDR.Read())
                        {
                            clienteid = Convert.ToString(objDR["razonsocial"]);
                        }
                    }
                }
            }

            return clienteid;
        }
        /// <summary>
        /// Assigns the final number to an order that still has the negative provisional Numero from
        /// NumeroInicial; with Numero 0 or above nothing is written, though GetMax is still queried
        /// first. The row found by Codigo gets EnUso 100 and Numero = GetMax result + 100000000.
        /// Example: a counter at 25 and E seconds since 1970 give 25 + E + 100000000. Unlike
        /// FinalizarVenta, this does not advance the Empresa counter, and it uses
        /// CreateConnectionLite.
        /// </summary>
        public void GuardarVenta(Venta venta)
        {

            string sql = "";

            decimal num = 0;

            num = GetMax(venta);

            if (venta.Numero < 0)
            {

                sql = @"update ventaspedidos set EnUso=100, Numero= @pNumero + 100000000 where Id= @pVentaId";

                using (SQLiteConnection objCnn = D_GeneralBD.CreateConnectionLite())
                {
                    objCnn.Open();
                    using (SQLiteCommand objCmd = new SQLiteCommand())
                    {
                        objCmd.Connection = objCnn;
                        objCmd.CommandText = sql;


                        // The addition happens in SQLite on the decimal parameter. venta.Numero on
                        // the object is not changed, so it stays negative after this call.
                        objCmd.Parameters.AddWithValue("@pNumero", num);
                        objCmd.Parameters.AddWithValue("@pVentaId", venta.Codigo);



                        objCmd.ExecuteNonQuery();
                    }
                }

            }

        }
        /// <summary>
        /// Closes an order. It writes the CAE, FechaRegistro, EnUso 0 and the final Numero,
        /// computed as GetMax + 100000000 as in GuardarVenta, then adds 1 to the Empresa counter
        /// column that matches the order. GetMax runs before the increment, so the number comes
        /// from the counter's value before this call. Both updates share one connection but no
        /// transaction, so the header update stays if the increment fails. This runs whatever the
        /// sign of Numero.
        /// </summary>
        public void FinalizarVenta(Venta venta)
        {
            string sql = "";

            decimal num = 0;

            num = GetMax(venta);

            // EnUso 0 is not NULL, so the row also drops out of IniciarVenta's reuse query.
            sql = @"update ventaspedidos set cae=@pcae,fecharegistro=@FechaRegistro,
                           EnUso=0, Numero= @pNumero + 100000000 where Id= @pVentaId";

            using (SQLiteConnection objCnn = D_GeneralBD.CreateConnectionLite2())
            {
                objCnn.Open();
                using (SQLiteCommand objCmd = new SQLiteCommand())
                {
                    objCmd.Connection = objCnn;
                    objCmd.CommandText = sql;


                    objCmd.Parameters.AddWithValue("@pNumero", num);
                    // Id and Codigo are synchronised in whichever direction is needed, and the row
                    // is addressed by the one that was set. Example: Id 0 and Codigo 57 update row
                    // 57 and set Id to 57.
                    if (venta.Id == 0)
                    {
                        venta.Id = venta.Codigo;
                        objCmd.Parameters.AddWithValue("@pVentaId", venta.Codigo);
                    }
                    else
                    {
                        venta.Codigo = Convert.ToInt32(venta.Id);
                        objCmd.Parameters.AddWithValue("@pVentaId", venta.Id);
                    }
                    objCmd.Parameters.AddWithValue("@pCae", venta.Cae);
                    objCmd.Parameters.AddWithValue("@FechaRegistro", venta.FechaRegistro);
                    objCmd.ExecuteNonQuery();
                    // For comprobante types that no branch below handles, campo stays "0" and no
                    // counter is advanced.
                    string campo = "0";

                    // The mapping repeats GetMax's, so the counter incremented is the one the
                    // number was read from. Type 1 with a Formulario other than A, B or C falls
                    // back to VentasC. Example: type 4 with Formulario "A" adds 1 to ND_A.
                    if (venta.ComprobanteTipo == 1)
                    {

                        if (venta.Formulario == "C")
                        {
                            campo = "VentasC";
                        }
                        else if (venta.Formulario == "B")
                        {
                            campo = "VentasB";
                        }
                        else if (venta.Formulario == "A")
                        {
                            campo = "VentasA";
                        }
                        else
                        {
                            campo = "VentasC";
                        }


                    }

                    if (venta.ComprobanteTipo == 2)
                    {

                        if (venta.Formulario == "C")
                        {
                            campo = "NC_C";
                        }
                        if (venta.Formulario == "B")
                        {
                            campo = "NC_B";
                        }
                        if (venta.Formulario == "A")
                        {
                            campo = "NC_A";
                        }

                    }
                    if (venta.ComprobanteTipo == 4)
                    {

                        if (venta.Formulario == "C")
                        {
                            campo = "ND_C";
                        }
                        if (venta.Formulario == "B")
                        {
                            campo = "ND_B";
                        }
                        if (venta.Formulario == "A")
                        {
                            campo = "ND_A";
                        }

                    }
                    // Types 8 and 9 advance the order counters of type 3, the ones GetMax reads.
                    if (venta.ComprobanteTipo == 3 | venta.ComprobanteTipo == 8 | venta.ComprobanteTipo == 9)
                    {

                        if (venta.Formulario == "C")
                        {
                            campo = "VentasPedidosC";
                        }
                        if (venta.Formulario == "B")
                        {
                            campo = "VentasPedidosB";
                        }
                        if (venta.Formulario == "A")
                        {
                            campo = "VentasPedidosA";
                        }

                    }
                    if (campo != "0")
                    {
                        // The column name is concatenated because it is an identifier, and it
                        // comes only from the fixed names above.
                        sql = "update empresa set " + campo + " = " + campo + " + 1";
                        objCmd.CommandText = sql;
                        objCmd.ExecuteNonQuery();
                    }
                }
            }


        }
        /// <summary>
        /// Prepares a header row and fills the shared objVenta for a new sale. It reuses the newest
        /// Ventaspedidos row of the requested type whose enuso is NULL, or inserts a new row when
        /// there is none, and puts that row's id in Codigo. It then reads the company's IVA
        /// condition and, for every type but 9, the client. Type 9 is stored as ComprobanteTipo 8
        /// with no client. Every failure, including a non-numeric client id, is wrapped in an
        /// ArgumentException.
        /// </summary>
        public Venta IniciarVenta(int pClienteId, int ptipoComprobante, int pObraSocialId)
        {
            string sql = "";
            bool encuentro;
            try
            {
                using (SQLiteConnection objCnn = D_GeneralBD.CreateConnectionLite2())
                {
                    objCnn.Open();
                    using (SQLiteCommand objCmd = new SQLiteCommand())
                    {
                        objCmd.Connection = objCnn;
                        encuentro = false;
                        //Traer la ventaid que no esta en uso (enuso is null)
                        sql = "select * from Ventaspedidos vp where  enuso isnull and comprobantetipo=" + ptipoComprobante + "";
                        // Only the newest candidate is taken. Nothing here writes enuso, so the
                        // same row is offered again until another method does: GuardarVenta sets
                        // 100, FinalizarVenta sets 0, and EditarEnviado sets the given estado.
                        sql = "select * from Ventaspedidos vp where  enuso isnull  and comprobantetipo=" + ptipoComprobante + " order by id desc limit 1";



                        objCmd.Connection = objCnn;
                        objCmd.CommandText = sql;

                        using (SQLiteDataReader objDR = objCmd.ExecuteReader())
                        {
                            if (objDR.Read())
                            {


                                objVenta.Codigo = Convert.ToInt32(objDR["Id"]);
                            }
                            else
                            {

                                encuentro = true;


                            }
                        }
                        if (encuentro == true)
                        {


                            // The new row gets only FechaComprobante, written as DateTime.Now
                            // converted to text in the current culture's format. Its
                            // comprobantetipo stays NULL, so the query above does not find it by
                            // type until ConfirmarVenta writes ComprobanteTipo.
                            sql = "INSERT into ventaspedidos (FechaComprobante) VALUES ('" + System.DateTime.Now + "'); SELECT last_insert_rowid()";

                            objCmd.CommandText = sql;

                            // ExecuteScalar returns last_insert_rowid() from the second statement,
                            // and Convert.ToInt32 narrows that 64-bit id to int.
                            objVenta.Codigo = Convert.ToInt32(objCmd.ExecuteScalar());


                        }

                        N_CLientes objCliente = new N_CLientes();
                        E_Clientes objEClientes = new E_Clientes();
                        N_Empresas objEmpresa = new N_Empresas();
                        E_Empresas objEEmpresas = new E_Empresas();

                        objEEmpresas = objEmpresa.GetFirst();

                        // If GetFirst returns several companies, the last one's CondicionIva is
                        // kept; with none, the field keeps its previous value.
                        foreach (E_Empresa dato in objEEmpresas)
                        {
                            mCondicionIvaEmpresa = dato.CondicionIva;

                        }
                        if (ptipoComprobante != 9)
                        {
                            // With no client found, only Codigo has been updated, and the Venta
                            // keeps its previous ClienteId, Formulario, ComprobanteTipo and
                            // Numero. With several clients, the last one's ClienteId and
                            // CondicionIva are kept. int.Parse throws for an id that is not a
                            // whole number.
                            objEClientes = objCliente.GetOne(pClienteId);
                            if (objEClientes.Count > 0)
                            {
                                foreach (E_Cliente dato in objEClientes)
                                {
                                    objVenta.ClienteId = int.Parse(dato.Id);
                                    objVenta.CondicionIva = dato.CondicionIva;

                                }
                                objVenta.Formulario = "C";
                                objVenta.ComprobanteTipo = ptipoComprobante;
                                // The negative provisional Numero is what later lets GuardarVenta
                                // replace it with the real number.
                                objVenta.Numero = NumeroInicial();
                            }
                        }
                        else
                        {
                            objVenta.ComprobanteTipo = 8;
                            objVenta.Numero = NumeroInicial();
                        }

                    }
                }
                return objVenta;
            }
            catch (Exception ex)
            {
                throw new ArgumentException("Error al iniciar la venta.", ex);
            }

        }
        /// <summary>
        /// Removes an order and returns its quantities to stock on a CreateConnectionLite
        /// connection. For each item it deletes all lines of the order, which only the first pass
        /// finds, and adds item.Producto.Cantidad to articulos.stock; an item with quantity 3
        /// raises that article's stock by 3. Lines are deleted by Id and the header by Codigo, so
        /// both must name the same order. With no items, only the header is deleted and stock is
        /// unchanged. Statements already run are not undone on failure.
        /// </summary>
        public void CancelarVenta(Venta venta)
        {
            try
            {

                string sql = "";
                string sql2 = "";

                using (SQLiteConnection objCnn = D_GeneralBD.CreateConnectionLite())
                {
                    objCnn.Open();
                    using (SQLiteCommand objCmd = new SQLiteCommand())
                    {
                        objCmd.Connection = objCnn;
                        sql = "DELETE from ventaspedidosRenglones WHERE VentaId = @VentaId";



                        foreach (ItemVenta item in venta.Items)
                        {
                            // The delete text is set again on each pass because the stock update
                            // replaces CommandText on the shared command.
                            objCmd.CommandText = sql;
                            objCmd.Parameters.AddWithValue("@VentaId", venta.Id);
                            objCmd.ExecuteNonQuery();
                            sql2 = "Update articulos set stock = stock + @Cantidad where id=@articuloid";
                            objCmd.CommandText = sql2;
                            objCmd.Parameters.AddWithValue("@Cantidad", item.Producto.Cantidad);
                            objCmd.Parameters.AddWithValue("@ArticuloId", item.Producto.Id);
                            objCmd.ExecuteNonQuery();
                        }
                        sql = "DELETE from  ventaspedidos WHERE id = @codigo";
                        objCmd.CommandText = sql;

                        objCmd.Parameters.AddWithValue("@codigo", venta.Codigo);
                        objCmd.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception ex)
            {
                throw new ArgumentException("Error al cancelar la venta.", ex);
            }

        }
        /// <summary>
        /// Works like CancelarVenta but leaves stock alone, runs on the Lite2 connection and
        /// addresses the header by Id. The line delete sits inside the item loop, so a Venta with
        /// an empty Items list removes only the header.
        /// </summary>
        public void EliminarVenta(Venta venta)
        {
            try
            {
                string sql = "";
                using (SQLiteConnection objCnn = D_GeneralBD.CreateConnectionLite2())
                {
                    objCnn.Open();
                    using (SQLiteCommand objCmd = new SQLiteCommand())
                    {
                        objCmd.Connection = objCnn;
                        sql = "DELETE from ventaspedidosRenglones WHERE VentaId = @VentaId";
                        foreach (ItemVenta item in venta.Items)
                        {
                            objCmd.CommandText = sql;
                            objCmd.Parameters.AddWithValue("@VentaId", venta.Id);
                            objCmd.ExecuteNonQuery();
                        }
                        sql = "DELETE from  ventaspedidos WHERE id = @codigo";
                        objCmd.CommandText = sql;

                        objCmd.Parameters.AddWithValue("@codigo", venta.Id);
                        objCmd.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception ex)
            {
                throw new ArgumentException("Error al cancelar la venta.", ex);
            }

        }
        /// <summary>
        /// Deletes every header whose enuso is 11 or 12; EditarEnviado is where enuso gets such
        /// values. The ventaspedidosrenglones rows of those orders are not deleted here.
        /// </summary>
        public void EliminarVenta()
        {
            try
            {
                string sql = "";
                using (SQLiteConnection objCnn = D_GeneralBD.CreateConnectionLite2())
                {
                    objCnn.Open();
                    using (SQLiteCommand objCmd = new SQLiteCommand())
                    {
                        objCmd.Connection = objCnn;
                        sql = "DELETE from ventaspedidos WHERE enuso=11 or enuso=12";
                        objCmd.CommandText = sql;
                        objCmd.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception ex)
            {
                throw new ArgumentException("Error al cancelar la venta.", ex);
            }

        }
        /// <summary>
        /// Saves venta.Observaciones on the header and, when referencia is not empty, adds a prefix
        /// to the Nombre of every line of that order. Example: referencia "R7" turns Nombre "Caja"
        /// into "//R7// Caja", and a later call with "R8" gives "//R8// //R7// Caja". A null
        /// referencia passes the check and adds "//// ". The two updates run on separate
        /// connections, so the first one stays if the second fails.
        /// </summary>
        public void EditarObservaciones(Venta venta, string referencia)
        {
            try
            {
                string sql = "";
                using (SQLiteConnection objCnn = D_GeneralBD.CreateConnectionLite2())
                {
                    objCnn.Open();
                    using (SQLiteCommand objCmd = new SQLiteCommand())
                    {
                        objCmd.Connection = objCnn;
                        sql = @"update ventaspedidos                         
                        set Observaciones=@Observaciones                        
                        WHERE id = @codigo";
                        objCmd.CommandText = sql;

                        objCmd.Parameters.AddWithValue("@codigo", venta.Id);
                        objCmd.Parameters.AddWithValue("@Observaciones", venta.Observaciones);

                        objCmd.ExecuteNonQuery();
                    }
                }

                using (SQLiteConnection objCnn = D_GeneralBD.CreateConnectionLite2())
                {
                    if (referencia != "")
                    {
                        objCnn.Open();
                        using (SQLiteCommand objCmd = new SQLiteCommand())
                        {
                            objCmd.Connection = objCnn;
                            // || concatenates in SQLite, and the existing Nombre is kept after the
                            // prefix.
                            sql = @"update ventaspedidosrenglones                        
                        set Nombre='//' || @referencia || '// ' || Nombre " +
                            " WHERE Ventaid = @codigo";
                            objCmd.CommandText = sql;

                            objCmd.Parameters.AddWithValue("@codigo", venta.Id);
                            objCmd.Parameters.AddWithValue("@referencia", referencia ?? "");


                            objCmd.ExecuteNonQuery();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                throw new ArgumentException("Error al cancelar la venta.", ex);
            }

        }
        /// <summary>
        /// Writes only venta.Observaciones to the header row with that Id, the same statement as
        /// the first step of EditarObservaciones.
        /// </summary>
        public void EditarEstado(Venta venta)
        {
            try
            {
                string sql = "";
                using (SQLiteConnection objCnn = D_GeneralBD.CreateConnectionLite2())
                {
                    objCnn.Open();
                    using (SQLiteCommand objCmd = new SQLiteCommand())
                    {
                        objCmd.Connection = objCnn;
                        sql = @"update ventaspedidos                         
                        set Observaciones=@Observaciones
                        WHERE id = @codigo";
                        objCmd.CommandText = sql;

                        objCmd.Parameters.AddWithValue("@codigo", venta.Id);
                        objCmd.Parameters.AddWithValue("@Observaciones", venta.Observaciones);

                        objCmd.ExecuteNonQuery();
                    }
                }

            }
            catch (Exception ex)
            {
                throw new ArgumentException("Error al cancelar la venta.", ex);
            }

        }
        /// <summary>
        /// Sets enuso and cliente on the header whose id is venta, storing estado as given. Estado
        /// "12" also clears Observaciones, while "9", "10" and every other value run the same
        /// statement without that. The parameterless EliminarVenta deletes rows with enuso 11 or
        /// 12. Any non-NULL enuso takes the row out of IniciarVenta's reuse query.
        /// </summary>
        public void EditarEnviado(decimal venta, string estado, string cliente)
        {
            try
            {
                string sql = "";
                using (SQLiteConnection objCnn = D_GeneralBD.CreateConnectionLite2())
                {
                    objCnn.Open();
                    using (SQLiteCommand objCmd = new SQLiteCommand())
                    {
                        objCmd.Connection = objCnn;
                        if (estado == "9")
                        {
                            sql = @"update ventaspedidos                         
                        set enuso=@estado,cliente=@cliente WHERE id = @codigo";
                        }
                        else if (estado == "10")
                        {
                            sql = @"update ventaspedidos                         
                        set enuso=@estado,cliente=@cliente WHERE id = @codigo";
                        }
                        else if (estado == "12")
                        {
                            sql = @"update ventaspedidos                         
                        set enuso=@estado,cliente=@cliente,observaciones='' WHERE id = @codigo";
                        }
                        else
                        {
                            sql = @"update ventaspedidos                         
                        set enuso=@estado,cliente=@cliente WHERE id = @codigo";
                        }
                        objCmd.CommandText = sql;

                        objCmd.Parameters.AddWithValue("@codigo", venta);
                        objCmd.Parameters.AddWithValue("@estado", estado);
                        objCmd.Parameters.AddWithValue("@cliente", cliente);

                        objCmd.ExecuteNonQuery();
                    }
                }

            }
            catch (Exception ex)
            {
                throw new ArgumentException("Error al cancelar la venta.", ex);
            }

        }
        /// <summary>
        /// Returns the number of rows in FacturasImpresas, the table that GrabarImpreso appends to.
        /// Failures are wrapped in an ArgumentException.
        /// </summary>
        public int GetImpreso(string Factura, string Nro, string Tipo)

        {
            int result = 0;



            string sql = "";
            try
            {
                using (SQLiteConnection objCnn = D_GeneralBD.CreateConnectionLite2())
                {
                    objCnn.Open();
                    using (SQLiteCommand objCmd = new SQLiteCommand())
                    {

                        objCmd.Connection = objCnn;

                        sql = "select count(*)as Cant from FacturasImpresas";


                        objCmd.Connection = objCnn;
                        objCmd.CommandText = sql;

                        using (SQLiteDataReader objDR = objCmd.ExecuteReader())
                        {
                            if (objDR.Read())
                            {
                                result = Convert.ToInt32(objDR["Cant"]);


                            }
                        }



                    }

                }
                return result;
            }
            catch (Exception ex)
            {
                throw new ArgumentException("Error al iniciar la venta.", ex);
            }

        }
        /// <summary>
        /// Sets Factura, Nro, Impreso "1" and Tipo on every FacturasImpresas row at once through a
        /// row-value assignment, since the statement has no WHERE; an empty table stays empty. Any
        /// exception is caught and dropped, so the caller gets no sign that nothing was written.
        /// </summary>
        public void GrabarTodosImpreso(string Factura, string Nro, string Tipo)
        {
            try
            {
                string sql = "";

                sql = "Update FacturasImpresas set (Factura, Nro, Impreso, Tipo) = (@Factura,@Nro,@Impreso,@Tipo)";

                using (SQLiteConnection objCnn = D_GeneralBD.CreateConnectionLite2())
                {
                    objCnn.Open();
                    using (SQLiteCommand objCmd = new SQLiteCommand())
                    {
                        objCmd.Connection = objCnn;
                        objCmd.CommandText = sql;

                        objCmd.Parameters.AddWithValue("@Factura", Factura);
                        objCmd.Parameters.AddWithValue("@Nro", Nro);
                        objCmd.Parameters.AddWithValue("@Impreso", "1");

                        objCmd.Parameters.AddWithValue("@Tipo", Tipo);




                        objCmd.ExecuteScalar();
                    }
                }

            }
            catch (Exception ex)
            { }
        }
        /// <summary>
        /// Appends one FacturasImpresas row with Impreso "1", so each successful call raises
        /// GetImpreso's count by one. Exceptions are caught and dropped, so a failed insert is
        /// silent.
        /// </summary>
        public void GrabarImpreso(string Factura, string Nro, string Tipo)
        {
            try
            {
                string sql = "";

                sql = "INSERT into FacturasImpresas (Factura, Nro, Impreso, Tipo) VALUES (@Factura,@Nro,@Impreso,@Tipo)";

                using (SQLiteConnection objCnn = D_GeneralBD.CreateConnectionLite2())
                {
                    objCnn.Open();
                    using (SQLiteCommand objCmd = new SQLiteCommand())
                    {
                        objCmd.Connection = objCnn;
                        objCmd.CommandText = sql;

                        objCmd.Parameters.AddWithValue("@Factura", Factura);
                        objCmd.Parameters.AddWithValue("@Nro", Nro);
                        objCmd.Parameters.AddWithValue("@Impreso", "1");

                        objCmd.Parameters.AddWithValue("@Tipo", Tipo);




                        objCmd.ExecuteScalar();
                    }
                }

            }
            catch (Exception ex)
            { }
        }
        /// <summary>
        /// Deletes an order's lines and its header by the same id, needing no loaded Venta, on a
        /// CreateConnectionLite connection. The lines go first, so if the header delete fails the
        /// lines are already gone. An id with no rows changes nothing and raises no error.
        /// </summary>
        public void EliminarVenta(int venta)
        {
            try
            {
                string sql = "";
                using (SQLiteConnection objCnn = D_GeneralBD.CreateConnectionLite())
                {
                    objCnn.Open();
                    using (SQLiteCommand objCmd = new SQLiteCommand())
                    {
                        objCmd.Connection = objCnn;

                        sql = "DELETE from ventaspedidosRenglones WHERE VentaId = @VentaId";


                        objCmd.CommandText = sql;
                        objCmd.Parameters.AddWithValue("@VentaId", venta);
                        objCmd.ExecuteNonQuery();



                        sql = "DELETE from  ventaspedidos WHERE id = @codigo";
                        objCmd.CommandText = sql;

                        objCmd.Parameters.AddWithValue("@codigo", venta);
                        objCmd.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception ex)
            {
                throw new ArgumentException("Error al cancelar la venta.", ex);
            }

        }
        /// <summary>
        /// Deletes the lines of an order that match article, quantity and name exactly; if several
        /// identical lines match, all of them go. Quantity is compared as a number, so 2.5 matches
        /// a stored 2.5 but not 2.50001. Stock is not adjusted, unlike CancelarVenta. A line whose
        /// Nombre got a prefix from EditarObservaciones must be passed with that prefix.
        /// </summary>
        public void EliminarItemVenta(double venta, string Articulo, double cantidad, string Nombre)
        {
            try
            {
                string sql = "";
                using (SQLiteConnection objCnn = D_GeneralBD.CreateConnectionLite2())
                {
                    objCnn.Open();
                    using (SQLiteCommand objCmd = new SQLiteCommand())
                    {
                        objCmd.Connection = objCnn;
                        sql = @"DELETE from ventaspedidosRenglones 
                        WHERE VentaId = @VentaId and ArticuloId=@ArticuloId and Cantidad=@Cantidad and nombre=@Nombre";
                        objCmd.CommandText = sql;
                        objCmd.Parameters.AddWithValue("@VentaId", venta);
                        objCmd.Parameters.AddWithValue("@Cantidad", cantidad);
                        objCmd.Parameters.AddWithValue("@ArticuloId", Articulo);
                        objCmd.Parameters.AddWithValue("@Nombre", Nombre);
                        objCmd.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception ex)
            {
                throw new ArgumentException("Error al cancelar la venta.", ex);
            }

        }
    }
}
