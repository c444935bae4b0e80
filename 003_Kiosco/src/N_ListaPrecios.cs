/*
 * Business layer for price lists. Record reads and writes, as well as brand, category and budget
 * settings, are forwarded to a new D_ListaPrecios on each call. The report queries build SQL text
 * in place and run it through the D_Manager field, while the brand lookups query the second SQLite
 * connection directly through GetValorMarca.
 */
using System;
using System.Data;
using Kiosco.Datos;
using Kiosco;

public class N_ListaPrecios
{
    // Public Functions
    public E_ListaPrecios GetFirst()
    {
        D_ListaPrecios datos = new D_ListaPrecios();
        return datos.GetFirst();
    }

    public E_ListaPrecios GetOne(decimal id)
    {
        D_ListaPrecios datos = new D_ListaPrecios();
        return datos.GetOne(id);
    }

    public void Add(E_ListaPrecio item)
    {
        try
        {
            D_ListaPrecios datos = new D_ListaPrecios();
            // The data layer's InsertarListaPrecio does the insert; this wrapper returns nothing
            // to the caller.
            datos.InsertarListaPrecio(item);
        }
        finally
        {
            //close data access helper object
            
        }
    }

    public void Update(E_ListaPrecio item)
    {
        try
        {
            D_ListaPrecios datos = new D_ListaPrecios();
            datos.ModificarListaPrecio(item);
        }
        finally
        {
            //close data access helper object
            
        }
    }

    /// <summary>
    /// Shared by the two report methods, which pass their SQL to GetDTLite.
    /// </summary>
    D_Manager objBD = new D_Manager();

    // Funcion que devuelve los articulos y sus precios segun las listas seleccionadas
    // Los parametros que no se utilicen, deben ser enviados como 0

    // ***MODIFICADO EL 21-01-2004 por agregado de campo Activo(Bit). Solo lo traigo si está activo
    public DataTable GetArticulosListasPrecios(int intLista1, int intLista2, int intLista3, int intLista4, int intLista5, string strArticuloDesde, string strArticuloHasta, long lngArticulo)
    {

        // The column aliases Gral and L2 to L5 are always present, so callers can read the same
        // five price columns whichever lists were chosen. Each value is rounded to 2 decimals and
        // shown as 0 when the article has no row in that list.
        string strSQL = "select a.Id, a.Nombre, round(a.Precio,2) as PrecioBase, a.Costo,\r\n" +
        "    round(case when not lpa1.FactorPrecio is null then lpa1.FactorPrecio else 0 end,2) as 'Gral'," ;

        // Example: intLista2 = 3 selects lpa2.FactorPrecio as L2 and adds the lpa2 join below with
        // ListaPreciosId = 3, while intLista2 = 0 emits the constant 0 as L2 and adds no join. The
        // trailing commas up to L4 and their absence after L5 keep the select list valid before
        // FROM.
        if (intLista2 != 0)
            strSQL = strSQL + "  round(case when not lpa2.FactorPrecio is null then lpa2.FactorPrecio else 0 end,2) as L2,";
        else
            strSQL = strSQL + " 0 as L2, ";

        if (intLista3 != 0)
            strSQL = strSQL + "  round(case when not lpa3.FactorPrecio is null then lpa3.FactorPrecio else 0 end,2) as L3,";
        else
            strSQL = strSQL + " 0 as L3, ";

        if (intLista4 != 0)
            strSQL = strSQL + "  round(case when not lpa4.FactorPrecio is null then lpa4.FactorPrecio else 0 end,2) as L4, ";
        else
            strSQL = strSQL + " 0 as L4 ,";

        if (intLista5 != 0)
            strSQL = strSQL + "  round(case when not lpa5.FactorPrecio is null then lpa5.FactorPrecio else 0 end,2) as L5 ";
        else
            strSQL = strSQL + " 0 as L5 ";

        // List 1 is joined unconditionally; with intLista1 = 0 only rows stored under list id 0
        // match, so Gral is normally 0.
        strSQL = strSQL + " from Articulos a left join ListasPreciosArticulos lpa1 on a.Id= lpa1.ArticuloId and lpa1.ListaPreciosId = " + intLista1;

        if (intLista2 != 0)
            strSQL = strSQL + " left join ListasPreciosArticulos lpa2 on a.Id= lpa2.ArticuloId and lpa2.ListaPreciosId= " + intLista2;

        if (intLista3 != 0)
            strSQL = strSQL + " left join ListasPreciosArticulos lpa3 on a.Id= lpa3.ArticuloId and lpa3.ListaPreciosId= " + intLista3;

        if (intLista4 != 0)
            strSQL = strSQL + " left join ListasPreciosArticulos lpa4 on a.Id= lpa4.ArticuloId and lpa4.ListaPreciosId= " + intLista4;

        if (intLista5 != 0)
            strSQL = strSQL + " left join ListasPreciosArticulos lpa5 on a.Id= lpa5.ArticuloId and lpa5.ListaPreciosId= " + intLista5;

        strSQL = strSQL + " Where a.activo = 1 ";

        // 0 means no article filter; otherwise the id is compared as quoted text.
        if (lngArticulo != 0)
            strSQL = strSQL + " and a.Id= '" + lngArticulo + "'";

        // The name range is inclusive and compares strings, with single quotes doubled so the
        // literal stays closed. A null bound still passes the != "" test and becomes '', so a null
        // Desde keeps every named article and a null Hasta keeps only empty names.
        if (strArticuloDesde != "")
            strSQL = strSQL + " and a.Nombre >= '" + (strArticuloDesde ?? "").Replace("'", "''") + "'";

        if (strArticuloHasta != "")
            strSQL = strSQL + " and a.Nombre <= '" + (strArticuloHasta ?? "").Replace("'", "''") + "'";

        strSQL = strSQL + " order by a.Nombre";

        return objBD.GetDTLite(strSQL);
    }

    /// <summary>
    /// The MarcaId is sent as a parameter, so its text is never spliced into the SQL.
    /// </summary>
    public double GetMarcasDescuento(string MarcaId)
    {
        string strSQL = "select Descuento from MarcasDescuentos where MarcaId= @MarcaId";

        return GetValorMarca(strSQL, MarcaId);
    }

    public double GetMarcasRentabilidad(string MarcaId)
    {
        string strSQL = "select Rentabilidad from MarcasRentabilidad where MarcaId= @MarcaId";

        return GetValorMarca(strSQL, MarcaId);
    }

    /// <summary>
    /// Reads the value that SetMarcasDescuentos or SetMarcasRentabilidad stored for the brand in the
    /// second database, 0 when there is none.
    /// </summary>
    private double GetValorMarca(string strSQL, string MarcaId)
    {
        using (var cnn = D_GeneralBD.CreateConnectionLite2())
        {
            cnn.Open();
            using (var cmd = new System.Data.SQLite.SQLiteCommand(strSQL, cnn))
            {
                cmd.Parameters.AddWithValue("@MarcaId", MarcaId);
                // ExecuteScalar yields the first column of the first row: null when no row
                // matches, DBNull when the stored value is null, and both return 0.
                object valor = cmd.ExecuteScalar();
                if (valor == null || valor == DBNull.Value)
                    return 0;
                return Convert.ToDouble(valor);
            }
        }
    }

    public void SetMarcasDescuentos(string MarcaId, string Marca, string strDescuento, double dblRentabilidad)
    {
        
        try
        {
            D_ListaPrecios datos;
            datos = new D_ListaPrecios();
            datos.SetMarcasDescuentos(MarcaId, Marca, Convert.ToDouble(strDescuento), dblRentabilidad);
        }
        catch (Exception ex)
        {
            // throw ex rethrows the same object but restarts its stack trace at this method.
            throw ex;
        }
        finally 
        { 
        }
    }

    public void SetPreciosPresupuesto(string lngArticulo, double Cantidad, double Precio, double VentaId, string nombre)
    {
        
        try
        {
            D_ListaPrecios datos;
            datos = new D_ListaPrecios();
            // Arguments are passed through in the same order to the data layer, which does the
            // write.
            datos.SetPreciosPresupuesto(lngArticulo, Cantidad, Precio, VentaId, nombre);
        }
        catch (Exception ex)
        {
            throw ex;
        }
        finally 
        { 
        }
    }

    public void SetMarcasVer(string MarcaId, string Marca, double dblVer, double dblRentabilidad)
    {
        
        try
        {
            D_ListaPrecios datos;
            datos = new D_ListaPrecios();
            // Same shape as SetMarcasDescuentos, but dblVer is passed as a number without any
            // parsing.
            datos.SetMarcasVer(MarcaId, Marca, dblVer, dblRentabilidad);
        }
            catch (Exception ex)
        {
            throw ex;
        }
        finally
        {
        }
    }

    public void SetRubrosVer(string RubroId, string Rubro, double dblVer, double dblRentabilidad)
    {

        try
        {
            D_ListaPrecios datos;
            datos = new D_ListaPrecios();
            // Category counterpart of SetMarcasVer: the rubro id, name, dblVer and profitability
            // go to D_ListaPrecios.SetRubrosVer.
            datos.SetRubrosVer(RubroId, Rubro, dblVer, dblRentabilidad);
        }
        catch (Exception ex)
        {
            throw ex;
        }
        finally
        {
        }
    }

    public void SetMarcasRentabilidad(string MarcaId, string Marca, double dblDescuento, double dblRentabilidad)
    {
        
        try
        {
            D_ListaPrecios datos;
            datos = new D_ListaPrecios();
            // The data layer takes the profitability before the brand name, so the order differs
            // from this method's signature.
            datos.SetMarcasRentabilidad(MarcaId, dblRentabilidad, Marca);

        }
        finally
        { }
    }

    // Funcion que actualiza los descuentos de acuerdo al porcentaje recibido
    public void SetPjeDescuentoListaPrecios(int intListaPrecios, double dblFactorPrecio, string strArticuloDesde, string strArticuloHasta)
    {
        
        try
        {
            D_ListaPrecios datos;
            datos = new D_ListaPrecios();
            // Any exception passes straight through the code-free finally to the caller.
            datos.SetPjeDescuentoListaPrecios(intListaPrecios, dblFactorPrecio, strArticuloDesde, strArticuloHasta);

        }
        finally
        { }

    }

    // Funcion que devuelve los articulos y sus precios segun las listas seleccionadas
    // de acuerdo a los parametros recibidos en codigos
    public DataTable GetRptListaPrecios(int intListaPrecios)
    {


        // For each article, FactorPrecio reports 1 minus the list factor and PrecioLista is Precio
        // times the factor; e.g. Precio 200 and factor 0.9 give 0.1 and 180. Without a list row
        // the report shows 0 and the base price, and an article with no line gets an empty Linea.
        string strSQL = "select a.Id, a.Nombre as Articulo, a.CodigoBarra as CodigoBarras, a.LineaId, case when l.Id is null then '' else l.Nombre end as Linea,\r\n" +
        "            a.Precio, case when lpa.ArticuloId is null then 0 else 1 - lpa.FactorPrecio end as FactorPrecio,\r\n" +
        "            a.Precio * case when lpa.ArticuloId is null then 1 else lpa.FactorPrecio end as PrecioLista\r\n" +
        "            from Articulos a left join Lineas l on a.LineaId= l.Id\r\n" +
        "            left join ListasPreciosArticulos lpa on a.Id= lpa.ArticuloId and lpa.ListaPreciosId=" + intListaPrecios + "\r\n" +
        "            where a.Inactivo= 0";
        // The list id is an int concatenated into the join condition; only rows with Inactivo = 0
        // are returned.
        return objBD.GetDTLite(strSQL);


    }
}
