/*
 * Lists active articles with their price in one price list, filtered by id, barcode or name and
 * sorted by name. The text filters go in as SQLite parameters after ValorLiteral strips
 * single-quote wrapping from them.
 */
using System.Data;
using Kiosco;
using Kiosco.Datos;

public class N_listasPreciosArticulos
{
    private D_Manager objBD = new D_Manager();
    public DataTable GetArticulosLista(int intListaPrecios, string strInicioNombre,string strDesde, long lngArticulo,string strCodigoBarras)
    {
        string strSQL;

        // Articles outside the list keep their base price: Precio 100 with a FactorPrecio of 1.2
        // gives PrecioLista 120, while an article with no row in the list gives 100, FactorPrecio
        // 0 and PjeDtoVisible 0.
        strSQL = "SELECT a.id, a.Nombre, a.CodigoBarra, a.Precio, a.Iva AS Iva, a.Costo, a.proveedorId,"
                + "a.Precio * case when lpa.ArticuloId is null then 1 else lpa.FactorPrecio end as PrecioLista,"
                + "case when lpa.ArticuloId is null then 0 else lpa.FactorPrecio end as FactorPrecio,"
                + "case when lp.Id is null then 0 else lp.DescuentoVisible end as PjeDtoVisible "
                + "FROM Articulos a LEFT OUTER JOIN "
                + "ListasPreciosArticulos lpa ON a.id = lpa.ArticuloId AND lpa.ListaPreciosId = " + intListaPrecios +" "
                + " LEFT OUTER JOIN   ListasPrecios lp ON lpa.ListaPreciosId = lp.Id   where a.Inactivo= 0";
        if (lngArticulo != 0)
        {
            strSQL = strSQL+  " and a.Id= "+ lngArticulo;
        }
        if (strCodigoBarras != "")
        {
            strSQL = strSQL +" and a.CodigoBarra= @CodigoBarras";
        }
        // The name filter applies only when neither an id nor a barcode is given; LIKE uses
        // strInicioNombre as it stands, so any wildcard must already be in it.
        if (lngArticulo == 0 && strCodigoBarras == "")
        {
            strSQL = strSQL +" and a.Nombre like @InicioNombre";
        }
        // Keeps names that sort strictly after strDesde.
        if (strDesde != "")
        {
            strSQL = strSQL +" and a.Nombre > @Desde";
        }
        strSQL = strSQL + " order by a.Nombre ";

        DataTable dt = new DataTable();
        using (var cnn = D_GeneralBD.CreateConnectionLite())
        {
            cnn.Open();
            using (var cmd = new System.Data.SQLite.SQLiteCommand())
            {
                cmd.Connection = cnn;
                cmd.CommandText = strSQL;
                // Each parameter is added under the same condition that put its name in the query
                // text.
                if (strCodigoBarras != "")
                {
                    cmd.Parameters.AddWithValue("@CodigoBarras", ValorLiteral(strCodigoBarras));
                }
                if (lngArticulo == 0 && strCodigoBarras == "")
                {
                    cmd.Parameters.AddWithValue("@InicioNombre", ValorLiteral(strInicioNombre));
                }
                if (strDesde != "")
                {
                    cmd.Parameters.AddWithValue("@Desde", ValorLiteral(strDesde));
                }
                using (var da = new System.Data.SQLite.SQLiteDataAdapter(cmd))
                {
                    da.Fill(dt);
                }
            }
        }
        return dt;
    }

    /// <summary>
    /// A value wrapped in single quotes loses them and has doubled inner quotes undone, so 'A''B'
    /// becomes A'B; anything else, null included, comes back unchanged.
    /// </summary>
    private static string ValorLiteral(string valor)
    {
        if (valor != null && valor.Length >= 2 && valor.StartsWith("'") && valor.EndsWith("'"))
        {
            return valor.Substring(1, valor.Length - 2).Replace("''", "'");
        }
        return valor;
    }
}
