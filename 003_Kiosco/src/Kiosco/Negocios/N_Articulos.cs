/*
 * Business-layer access to articles: it turns a lookup code into a stock status code or a Producto
 * priced for a price list, and passes article CRUD calls to D_Articulos. The lookup methods build
 * SQL text, run it through the shared D_Manager field, and map the last returned row onto a
 * Producto, returning null when no row matches. The three list-priced lookups (by id, barcode and
 * DUN) share one query shape and one pricing rule; they differ in the WHERE filter, and the id
 * lookup also takes a caller-supplied special price. Every lookup rewraps any failure as an
 * ArgumentException whose message starts with "Error a obtener los productos.".
 */
using System;
using System.Linq;
using Kiosco.Datos;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;

namespace Kiosco.Negocios
{
    public class N_Articulos
    {
        /// <summary>
        /// Shared by every lookup method of this instance; each query runs through GetDTLite or
        /// GetDRLite on it.
        /// </summary>
        D_Manager objBD = new D_Manager();

        /// <summary>
        /// Doubles each single quote so the value can sit inside a quoted SQL literal, e.g. O'Hara
        /// becomes O''Hara; null stays null.
        /// </summary>
        private static string EscaparSql(string valor)
        {
            return valor == null ? null : valor.Replace("'", "''");
        }

        #region Funciones de búsqueda por EAN o código interno o externo
        /// <summary>
        /// Returns a status code for the article whose CodigoParticular equals codigo: 0 when
        /// stock_pico and stock_mdp are both positive, 1 when only stock_pico is zero or less, 2
        /// when only stock_mdp is, and 3 when both are or no row matches.
        /// </summary>
        public Int32 ObtenerStock(string codigo)
        {
            Int32 iRetStock = 0;
            int iStockPico = 0;
            int iStockMdp = 0;
            
            try
            {
                // Only the empty string is rejected here; this ArgumentException is caught below
                // and rewrapped, so callers see the prefixed message.
                if (codigo == "")
                {
                    throw new ArgumentException("El código es inválido.");
                }
                
                string sqlLite = "";
                sqlLite = @"select distinct a.stock_pico,a.stock_mdp
            from articulos a
            where  a.codigoparticular='" + EscaparSql(codigo) + "'";
                DataTable dtArt = objBD.GetDTLite(sqlLite);
                                              
                // Each row overwrites both flags, so with several rows only the last one decides.
                foreach (DataRow rw in dtArt.Rows)
                {
                    if (Convert.ToInt32(rw["stock_Pico"]) <= 0) 
                    { 
                        iStockPico = 0; 
                    }
                    else 
                    { 
                        iStockPico = 1; 
                    }

                    if (Convert.ToInt32(rw["stock_Mdp"]) <= 0) 
                    { 
                        iStockMdp = 0; 
                    }
                    else 
                    { 
                        iStockMdp = 1; 
                    }
                }

                // Example: stock_pico 5 and stock_mdp 0 give iStockPico 1 and iStockMdp 0, so the
                // second branch returns 2.
                if (iStockMdp == 0 & iStockPico == 0)
                {
                    iRetStock = 3;
                }
                else if (iStockMdp == 0)
                {
                    iRetStock = 2;
                }
                else if (iStockPico == 0)
                {
                    iRetStock = 1;
                }
                else
                {
                    iRetStock = 0;
                }
                    
                
            }
            catch (Exception ex)
            {
                // Only the message of the original exception is carried over, not the exception
                // object itself.
                throw new ArgumentException("Error a obtener los productos. " + ex.Message);
            }
            return iRetStock;
        }
        /// <summary>
        /// Builds a Producto for a CodigoParticular without any price list; returns null when no
        /// row matches.
        /// </summary>
        public Producto ObtenerProducto(string codigo)
        {
            Producto ret = null;
            try
            {
                if (codigo == "")
                {
                    throw new ArgumentException("El código es inválido.");
                }

                double Precio;

                string sqlLite = "";
                
                // Code "1" is looked up by _id instead of CodigoParticular, with no brand join, a
                // '-' brand and a fixed Stock of 1.
                if (codigo == "1")
                {
                    sqlLite = @"select distinct a.codigoarticulo as id,a.CodigoParticular,
           '-' as Marca,'' as Marcaid,
            a.Nombre,round(Precio,2)as Precio,codigogrupoalternativo, 1 as Stock
            from articulos a
            where  a._id='" + EscaparSql(codigo) + "'";
                }
                else
                {
                    // The left join keeps articles with no matching brand; their Marcaid comes
                    // back as DBNull, which ToString later turns into an empty string. Stock is
                    // the sum of both stock columns.
                    sqlLite = @"select distinct a.codigoarticulo as id,a.CodigoParticular,
            m.descripcion as Marca,m.codigomarca as Marcaid,
            a.Nombre,round(Precio,2)as Precio,codigogrupoalternativo, (a.stock_pico + a.stock_mdp) as Stock
            from articulos a
            left join marcas m on a.MarcaId=m.codigomarca where  a.codigoparticular='" + EscaparSql(codigo) + "'";
                }
            
                DataTable dtArt = objBD.GetDTLite(sqlLite);
                    
                foreach (DataRow rw in dtArt.Rows)
                {
                
                    // Price is rounded in SQL and again here, e.g. 10.456 becomes 10.46.
                    Precio = Math.Round(Convert.ToDouble(rw["Precio"]), 2);
                    
                    // The Producto id is the codigo argument, not the row's article id; the
                    // remaining constructor arguments are fixed values.
                    ret = new Producto(
                        Convert.ToString(codigo), 
                        rw["Nombre"].ToString(), 
                        Precio, "", true, 0,
                        1, false, 0,
                        0, 0, 0,
                        rw["Marcaid"].ToString(), "");
                    ret.Stock = Math.Round(Convert.ToDouble(rw["Stock"]), 2);
                }
            }
            catch (Exception ex)
            {
                throw new ArgumentException("Error a obtener los productos. " + ex.Message);
            }
            return ret;
        }
        /// <summary>
        /// Looks up an article by numeric id and prices it against list ListaPrecioId; a nonzero
        /// pPrecioespecial replaces the computed price. No activo filter is applied here, unlike
        /// the barcode and DUN lookups.
        /// </summary>
        public Producto ObtenerProducto(int codigo, double pPrecioespecial, double pCantidadEspecial, int ListaPrecioId)
        {
            Producto ret = null;
            try
            {
                // Zero and negative ids are rejected before any query runs.
                if (codigo <= 0)
                {
                    throw new ArgumentException("El código es inválido.");
                }
                
                Double dPrecioope;
                Double dPjeIva;
                Double dPjeDto;
                                
                string sqlLite = "";
                // FactorPrecio is 0 when the article has no row for this list, otherwise the list
                // factor; PjeDtoVisible is 0 when no list row joins. PjeIva, sepesa and Stock are
                // read below from the a.* columns.
                sqlLite = @"SELECT  a.id, a.Nombre, a.CodigoBarra, a.Precio, a.Iva AS Iva, a.Costo, a.proveedorId,a.*,
                        a.Precio * case when lpa.ArticuloId is null then 1 else lpa.FactorPrecio end as PrecioLista,
                        case when lpa.ArticuloId is null then 0 else lpa.FactorPrecio end as FactorPrecio,
                        case when lp.Id is null then 0 else lp.DescuentoVisible end as PjeDtoVisible
                        FROM Articulos a LEFT OUTER JOIN
                        ListasPreciosArticulos lpa ON a.id = lpa.ArticuloId AND lpa.ListaPreciosId = " + ListaPrecioId + " LEFT OUTER JOIN   ListasPrecios lp ON lpa.ListaPreciosId = lp.Id  where  a.id='" + codigo + "'";
                DataTable dtArt = objBD.GetDTLite(sqlLite);  
                
                foreach (DataRow rw in dtArt.Rows)
                {
                    // When the list shows its discount, the price stays at the base Precio and the
                    // factor is reported as a percentage instead; e.g. FactorPrecio 0.85 gives
                    // dPjeDto 15.
                    if (Convert.ToInt32(rw["PjeDtoVisible"]) == 1)
                    {
                        // A nonzero special price wins in every branch; 0 means none was given.
                        if (pPrecioespecial != 0)
                        {
                            dPrecioope = pPrecioespecial;
                        }
                        else
                        {
                            dPrecioope = Math.Round(Convert.ToDouble(rw["Precio"]), 2);
                        }
                        
                        if (Convert.ToDouble(rw["FactorPrecio"]) == 0)
                        {
                            dPjeDto = 0;
                        }
                        else
                        {
                            dPjeDto = Math.Round((1 - Convert.ToDouble(rw["FactorPrecio"])) * 100, 2);
                        }
                    }
                    else
                    {
                        // Otherwise the factor is folded into the price and no discount is
                        // reported; e.g. Precio 200 with FactorPrecio 0.9 gives 180, and with no
                        // list row (factor 0) the base 200 is kept.
                        if (Convert.ToDouble(rw["FactorPrecio"]) == 0)
                        {
                            if (pPrecioespecial != 0)
                            {
                                dPrecioope = pPrecioespecial;
                            }
                            else
                            {
                                dPrecioope = Math.Round(Convert.ToDouble(rw["Precio"]), 2);
                            }
                        }
                        else
                        {
                            if (pPrecioespecial != 0)
                            {
                                dPrecioope = pPrecioespecial;
                            }
                            else
                            {
                                dPrecioope = Math.Round(Convert.ToDouble(rw["Precio"]) * Convert.ToDouble(rw["FactorPrecio"]), 2); 
                            }
                        }

                        dPjeDto = 0;
                    }
                                        
                    dPjeIva = Math.Round(Convert.ToDouble(rw["PjeIva"]), 2);
                    // The Producto id is the codigo argument as text; with several rows the last
                    // one wins.
                    ret = new Producto(
                        Convert.ToString(codigo),
                        rw["Nombre"].ToString(), 
                        dPrecioope, 
                        rw["CodigoBarra"].ToString(), 
                        Convert.ToBoolean(rw["Iva"]), 
                        Convert.ToDouble(rw["Costo"]), 
                        1, 
                        Convert.ToBoolean(rw["sepesa"]), 
                        Convert.ToDouble(rw["Stock"]), 
                        dPjeDto,
                        0, 
                        dPjeIva, 
                        "",
                        "");

                }
            }
            catch (Exception ex)
            {
                throw new ArgumentException("Error a obtener los productos. " + ex.Message);
            }
            return ret;
        }
        /// <summary>
        /// Barcode lookup restricted to rows with activo = 1; same pricing rule as the id lookup
        /// but with no special price.
        /// </summary>
        public Producto ObtenerProductobyEAN(string codigo, int ListaPrecioId)
        {
            // Declared outside the loop and zeroed so they hold a value even if the reader yields
            // no rows.
            Double dPrecioOpe = 0;  
            Double dPjeDto = 0;     
            Double dPjeIva = 0;   
            Producto ret = null;
            
            try
            {
                if (codigo == "")
                {
                    throw new ArgumentException("El código es inválido.");
                }
                
                string sqlLite = "";
                sqlLite = @"SELECT  a.id, a.Nombre, a.CodigoBarra, a.Precio, a.Iva AS Iva, a.Costo, a.proveedorId,a.*,
                        a.Precio * case when lpa.ArticuloId is null then 1 else lpa.FactorPrecio end as PrecioLista,
                        case when lpa.ArticuloId is null then 0 else lpa.FactorPrecio end as FactorPrecio,
                        case when lp.Id is null then 0 else lp.DescuentoVisible end as PjeDtoVisible
                        FROM Articulos a LEFT OUTER JOIN
                        ListasPreciosArticulos lpa ON a.id = lpa.ArticuloId AND lpa.ListaPreciosId = " + ListaPrecioId + " LEFT OUTER JOIN   ListasPrecios lp ON lpa.ListaPreciosId = lp.Id  where a.activo= 1 and codigobarra='" + EscaparSql(codigo) + "'";
                
                // Disposing the reader closes its connection too.
                using (DbDataReader dtArt = objBD.GetDRLite(sqlLite))
                while (dtArt.Read())
                {
                    // A cast failure becomes ArgumentException "Los tipos no coinciden.", which
                    // the outer catch rewraps again, so callers read "Error a obtener los
                    // productos. Los tipos no coinciden.".
                    try
                    {
                        // Discount-visible lists keep the base price and report (1 - factor) * 100
                        // as dPjeDto.
                        if (Convert.ToInt32(dtArt["PjeDtoVisible"]) == 1)
                        {
                            dPrecioOpe = Math.Round(Convert.ToDouble(dtArt["Precio"]), 2);

                            if (Convert.ToDouble(dtArt["FactorPrecio"]) == 0)
                            {
                                dPjeDto = 0;
                            }
                            else
                            {
                                dPjeDto = Math.Round((1 - Convert.ToDouble(dtArt["FactorPrecio"])) * 100, 2);
                            }
                        }
                        else
                        {
                            // Otherwise the price is Precio times the factor, or Precio alone when
                            // no list row exists (factor 0).
                            if (Convert.ToDouble(dtArt["FactorPrecio"]) == 0)
                            {
                                dPrecioOpe = Math.Round(Convert.ToDouble(dtArt["Precio"]), 2);
                            }
                            else
                            {
                                dPrecioOpe = Math.Round(Convert.ToDouble(dtArt["Precio"]) * Convert.ToDouble(dtArt["FactorPrecio"]), 2);
                            }

                            dPjeDto = 0;
                        }
                        
                        dPjeIva = Math.Round(Convert.ToDouble(dtArt["PjeIva"]), 2);

                        // Unlike the id lookup, the Producto id comes from the row's Id column.
                        ret = new Producto(Convert.ToString(dtArt["Id"]), 
                                dtArt["Nombre"].ToString(), 
                                dPrecioOpe, 
                                dtArt["CodigoBarra"].ToString(), 
                                Convert.ToBoolean(dtArt["Iva"]), 
                                Convert.ToDouble(dtArt["Costo"]), 
                                1,
                                Convert.ToBoolean(dtArt["sepesa"]),
                                Convert.ToDouble(dtArt["Stock"]),
                                dPjeDto, 
                                0, 
                                dPjeIva, 
                                "", 
                                "");
                    }
                    catch(InvalidCastException ex)
                    {
                        throw new ArgumentException("Los tipos no coinciden.", ex);
                    }
                }
                
               
            }
            catch (Exception ex)
            {
                throw new ArgumentException("Error a obtener los productos. " + ex.Message);
            }
            return ret;
        }
        /// <summary>
        /// Same as the barcode lookup but matches the numeric dun column; codigo is inserted
        /// without quotes.
        /// </summary>
        public Producto ObtenerProductobyDUN(Int32 codigo, int ListaPrecioId)
        {

            Double dPrecioOpe = 0;  
            Double dPjeDto = 0;     
            Producto ret = null;
            Double dPjeIva = 0;   
            
            try
            {
                // Zero and negative DUNs are rejected before any query runs.
                if (codigo <= 0)
                {
                    throw new ArgumentException("El código es inválido.");
                }

             
                string sqlLite = "";
                sqlLite = @"SELECT  a.id, a.Nombre, a.CodigoBarra, a.Precio, a.Iva AS Iva, a.Costo, a.proveedorId,a.*,
                        a.Precio * case when lpa.ArticuloId is null then 1 else lpa.FactorPrecio end as PrecioLista,
                        case when lpa.ArticuloId is null then 0 else lpa.FactorPrecio end as FactorPrecio,
                        case when lp.Id is null then 0 else lp.DescuentoVisible end as PjeDtoVisible
                        FROM Articulos a LEFT OUTER JOIN
                        ListasPreciosArticulos lpa ON a.id = lpa.ArticuloId AND lpa.ListaPreciosId = " + ListaPrecioId + " LEFT OUTER JOIN   ListasPrecios lp ON lpa.ListaPreciosId = lp.Id  where a.activo= 1 and  dun=" + codigo;

                // Disposing the reader closes its connection too.
                using (DbDataReader dtArt = objBD.GetDRLite(sqlLite))
                while  (dtArt.Read()) 
                {
                    try
                    {

                        // Pricing follows the same branches as ObtenerProductobyEAN.
                        if (Convert.ToInt32(dtArt["PjeDtoVisible"]) == 1)
                        {
                            dPrecioOpe = Math.Round(Convert.ToDouble(dtArt["Precio"]), 2);

                            if (Convert.ToDouble(dtArt["FactorPrecio"]) == 0)
                            {
                                dPjeDto = 0;
                            }
                            else
                            {
                                dPjeDto = Math.Round((1 - Convert.ToDouble(dtArt["FactorPrecio"])) * 100, 2);
                            }
                        }
                        else
                        {
                            if (Convert.ToDouble(dtArt["FactorPrecio"]) == 0)
                            {
                                dPrecioOpe = Math.Round(Convert.ToDouble(dtArt["Precio"]), 2);
                            }
                            else
                            {
                                dPrecioOpe = Math.Round(Convert.ToDouble(dtArt["Precio"]) * Convert.ToDouble(dtArt["FactorPrecio"]), 2);
                            }

                            dPjeDto = 0;
                        }
                                                
                        dPjeIva = Math.Round(Convert.ToDouble(dtArt["PjeIva"]), 2);

                        ret = new Producto(Convert.ToString(dtArt["Id"]),
                                dtArt["Nombre"].ToString(), 
                                dPrecioOpe, 
                                dtArt["CodigoBarra"].ToString(), 
                                Convert.ToBoolean(dtArt["Iva"]), 
                                Convert.ToDouble(dtArt["Costo"]),
                                1, 
                                Convert.ToBoolean(dtArt["sepesa"]),
                                Convert.ToDouble(dtArt["Stock"]), 
                                dPjeDto, 
                                0, 
                                dPjeIva, 
                                "", 
                                "");
                    }
                    catch (InvalidCastException ex)
                    {
                        // Rewrapped again by the outer catch, as in the barcode lookup.
                        throw new ArgumentException("Los tipos no coinciden.", ex);
                    }
                }
            }
            catch (Exception ex)
            {
                throw new ArgumentException("Error a obtener los productos. " + ex.Message);
            }
            return ret;
        }
        #endregion
        #region Métodos para la tabla Articulos
        /// <summary>
        /// This and the remaining methods pass straight through to a new D_Articulos per call, so
        /// no data-layer object is shared between calls.
        /// </summary>
        public E_Articulos GetAll()
        {
            Kiosco.Datos.D_Articulos data = new Kiosco.Datos.D_Articulos();
            return data.GetAll();
        }
        public E_Articulos GetFirst()
        {
            Kiosco.Datos.D_Articulos data = new Kiosco.Datos.D_Articulos();
            return data.GetFirst();
        }
        /// <summary>
        /// ListaPrecioId is forwarded with the id; the by-DUN, by-EAN and by-name variants take no
        /// list.
        /// </summary>
        public E_Articulos GetOne(decimal id, int ListaPrecioId)
        {
            Kiosco.Datos.D_Articulos data = new Kiosco.Datos.D_Articulos();
            return data.GetOne(id,ListaPrecioId);
        }
        public E_Articulos GetOnebyDun(decimal id)
        {
            Kiosco.Datos.D_Articulos data = new Kiosco.Datos.D_Articulos();
            return data.GetOnebyDun(id);
        }
        public E_Articulos GetOnebyEan(string id)
        {
            Kiosco.Datos.D_Articulos data = new Kiosco.Datos.D_Articulos();
            return data.GetOnebyEan(id);
        }
        public E_Articulos GetOnebyName(string id)
        {
            Kiosco.Datos.D_Articulos data = new Kiosco.Datos.D_Articulos();
            return data.GetOnebyName(id);
        }
        /// <summary>
        /// Returns whatever int D_Articulos.Add yields; the finally only clears the local
        /// reference, whether or not Add throws.
        /// </summary>
        public int Add(E_Articulo item)
        {
            Kiosco.Datos.D_Articulos data = null;
            try
            {
                data = new Kiosco.Datos.D_Articulos();
                return data.Add(item);
            }
            finally
            {
                data = null;
            }
        }
        public void Update(E_Articulo item)
        {
            Kiosco.Datos.D_Articulos data = null;
            try
            {
                data = new Kiosco.Datos.D_Articulos();
                data.Update(item);
            }
            finally
            {
                data = null;
            }
        }
        /// <summary>
        /// UpdateStock, UpdatePrecio and UpdateCosto each hand the whole item to the matching
        /// D_Articulos method, which decides the fields written.
        /// </summary>
        public void UpdateStock(E_Articulo item)
        {
            Kiosco.Datos.D_Articulos data = null;
            try
            {
                data = new Kiosco.Datos.D_Articulos();
                data.UpdateStock(item);
            }
            finally
            {
                data = null;
            }
        }
        public void UpdatePrecio(E_Articulo item)
        {
            Kiosco.Datos.D_Articulos data = null;
            try
            {
                data = new Kiosco.Datos.D_Articulos();
                data.UpdatePrecio(item);
            }
            finally
            {
                data = null;
            }
        }
        public void UpdateCosto(E_Articulo item)
        {
            Kiosco.Datos.D_Articulos data = null;
            try
            {
                data = new Kiosco.Datos.D_Articulos();
                data.UpdateCosto(item);
            }
            finally
            {
                data = null;
            }
        }
        public void Delete(int id)
        {
            Kiosco.Datos.D_Articulos data = null;
            try
            {
                data = new Kiosco.Datos.D_Articulos();
                data.Delete(id);
            }
            finally
            {
                data = null;
            }
        }
        #endregion
    }
}
