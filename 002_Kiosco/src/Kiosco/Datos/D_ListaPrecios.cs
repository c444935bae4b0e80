/*
 * Reads and writes price lists and the brand, category and quote-line settings kept beside them in
 * SQLite. The list methods open their own connection through D_GeneralBD.CreateConnectionLite and
 * pass every value as a command parameter. The Set methods instead build SQL text by hand and hand
 * it to the D_Manager held in objBD, putting text through EscaparTexto and writing numbers as
 * quoted literals. Several of them follow an update-then-insert pattern keyed by an id: they try
 * the update first, and only when objBD reports zero or less do they insert a fresh row with the
 * same values.
 */
using System;
using System.Linq;
using System.Data.SQLite;
using System.Data;


namespace Kiosco.Datos
{
    public class D_ListaPrecios
    {
        string strSql = "";
        /// <summary>
        /// Shared by every Set method that builds SQL text; the price-list methods never use it and
        /// open their own connections instead.
        /// </summary>
        D_Manager objBD = new D_Manager();
        D_GeneralBD.TipoProveedorDatos mOperacion = D_GeneralBD.TipoProveedorDatos.Lite;

        /// <summary>
        /// Duplica las comillas simples para usar el valor dentro de un literal SQL.
        /// </summary>
        private static string EscaparTexto(string valor)
        {
            // Example: it's becomes it''s, so the quote no longer ends the literal. Null stays
            // null, and C# concatenation then turns it into nothing, so the SQL gets ''.
            return valor == null ? null : valor.Replace("'", "''");
        }

        /// <summary>
        /// Obtiene el primer registro de la tabla ListasPrecios
        /// </summary>
        /// <returns>Devuelve un objeto de la clase <c>E_ListaPrecios</c></returns>
        public E_ListaPrecios GetFirst()
        {
            // Each call opens a new connection to the SQLite file named in D_GeneralBD. The using
            // blocks close the reader, command and connection even when a Convert call throws part
            // way through a row.
            using (SQLiteConnection cn = D_GeneralBD.CreateConnectionLite())
            {
                cn.Open();
                using (SQLiteCommand cmd = new SQLiteCommand())
                {
                    cmd.Connection = cn;

                    // With limit 1 the returned collection holds one item, or none when
                    // ListasPrecios is empty.
                    cmd.CommandText = "SELECT * FROM ListasPrecios limit 1";

                    E_ListaPrecios lista = new E_ListaPrecios();
                    using (SQLiteDataReader rd = cmd.ExecuteReader())
                    {
                        while (rd.Read())
                        {
                            E_ListaPrecio item = new E_ListaPrecio();
                            // A NULL text column becomes an empty string through Convert.ToString.
                            // A NULL in Id, DescuentoVisible, Activo or Bonificacion makes its
                            // Convert call throw, and the method returns nothing.
                            item.Nombre = Convert.ToString(rd["Nombre"]);
                            item.Id = Convert.ToInt32(rd["Id"]);
                            item.Abreviacion = Convert.ToString(rd["Abreviacion"]);
                            item.DescuentoVisible = Convert.ToBoolean(rd["DescuentoVisible"]);
                            item.Activo = Convert.ToBoolean(rd["Activo"]);
                            item.Bonificacion = Convert.ToDouble(rd["Bonificacion"]);
                            lista.Add(item);
                        }
                        return lista;
                    }
                }
            }
        }

        /// <summary>
        /// Returns a collection rather than a single item: it holds the rows whose ID matches, and
        /// is empty when none do.
        /// </summary>
        public E_ListaPrecios GetOne(decimal id)
        {
            using (SQLiteConnection cn = D_GeneralBD.CreateConnectionLite())
            {
                cn.Open();
                using (SQLiteCommand cmd = new SQLiteCommand())
                {
                    cmd.Connection = cn;
                    cmd.CommandText = "SELECT * FROM ListasPrecios where ID=@id";
                    // The id travels as a parameter, so it needs no quoting or escaping inside the
                    // SQL text.
                    cmd.Parameters.Add("@id", DbType.Int32).Value = id;

                    E_ListaPrecios lista = new E_ListaPrecios();

                    using (SQLiteDataReader rd = cmd.ExecuteReader())
                    {
                        while (rd.Read())
                        {
                            E_ListaPrecio item = new E_ListaPrecio();


                            item.Nombre = Convert.ToString(rd["Nombre"]);
                            item.Id = Convert.ToInt32(rd["Id"]);
                            item.Abreviacion = Convert.ToString(rd["Abreviacion"]);
                            item.DescuentoVisible = Convert.ToBoolean(rd["DescuentoVisible"]);
                            item.Activo = Convert.ToBoolean(rd["Activo"]);
                            item.Bonificacion = Convert.ToDouble(rd["Bonificacion"]);


                            lista.Add(item);

                        }

                        return lista;
                    }
                }
            }

        }

        /// <summary>
        /// Inserta una lista de precios con los datos del objeto E_ListaPrecio pasado por parámetro.
        /// </summary>
        /// <param name="item">Objeto de la clase E_ListaPrecio</param>
        public void InsertarListaPrecio(E_ListaPrecio item)
        {
            string strSql = "";
            using (SQLiteConnection cn = D_GeneralBD.CreateConnectionLite())
            {
                cn.Open();
                using (SQLiteCommand cmd = new SQLiteCommand())
                {
                    cmd.Connection = cn;

                    // Id is not in the column list, so this insert does not write item.Id.
                    strSql = @"Insert Into ListasPrecios (Nombre,Abreviacion,DescuentoVisible,Activo,Bonificacion) 
                    Values(@Nombre,@Abreviacion,@DescuentoVisible,@Activo,@Bonificacion)";


                    cmd.CommandText = strSql;
                    cmd.Parameters.AddWithValue("@Id", item.Id);
                    cmd.Parameters.AddWithValue("@Nombre", item.Nombre);
                    cmd.Parameters.AddWithValue("@Abreviacion", item.Abreviacion);
                    cmd.Parameters.AddWithValue("@DescuentoVisible", item.DescuentoVisible);
                    cmd.Parameters.AddWithValue("@Activo", item.Activo);
                    cmd.Parameters.AddWithValue("@Bonificacion", item.Bonificacion);

                    cmd.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Modifica lista de precios de acuerdo a los datos del objeto E_ListaPrecio pasado por parámetro.
        /// </summary>
        /// <param name="item">Objeto de la clase E_ListaPrecio</param>
        public void ModificarListaPrecio(E_ListaPrecio item)
        {
            string strSql = "";
            using (SQLiteConnection cn = D_GeneralBD.CreateConnectionLite())
            {
                cn.Open();
                using (SQLiteCommand cmd = new SQLiteCommand())
                {
                    cmd.Connection = cn;

                    // Overwrites all five columns of the row whose Id equals item.Id. When no row
                    // has that Id, nothing changes and no error is raised.
                    strSql = @"Update ListasPrecios 
                    set Nombre=@Nombre,
                    Abreviacion=@Abreviacion,
                    DescuentoVisible=@DescuentoVisible,
                    Bonificacion=@Bonificacion,
                    Activo=@Activo

                    where Id=@Id";


                    cmd.CommandText = strSql;
                    cmd.Parameters.AddWithValue("@Id", item.Id);
                    cmd.Parameters.AddWithValue("@Nombre", item.Nombre);
                    cmd.Parameters.AddWithValue("@Abreviacion", item.Abreviacion);
                    cmd.Parameters.AddWithValue("@DescuentoVisible", item.DescuentoVisible);
                    cmd.Parameters.AddWithValue("@Activo", item.Activo);
                    cmd.Parameters.AddWithValue("@Bonificacion", item.Bonificacion);

                    cmd.ExecuteNonQuery();
                }
            }
        }
        /// <summary>
        /// Upserts the discount and brand name for one MarcaId in MarcasDescuentos. The discount is
        /// stored as a quoted text literal.
        /// </summary>
        public void SetMarcasDescuentos(string MarcaId, string Marca, double dblDescuento, double dblRentabilidad)
        {
            long intErrorNumero = 0;
            string sql = "";

            // The double is written with a decimal point whatever the culture, so 12.5 is '12.5'.
            sql = "update MarcasDescuentos set descuento= '" + dblDescuento.ToString().Replace(",", ".") + "',marcas='" + EscaparTexto(Marca) + "'   where MarcaId= '" + EscaparTexto(MarcaId) + "'";

            intErrorNumero = 0;
            if (sql != "")
                intErrorNumero = objBD.SQLLiteExecutetoInt2(sql);
            // A positive value from the update ends the method. Zero or less inserts a new row
            // carrying the same MarcaId, discount and name. Example: for a MarcaId not yet
            // present, the update matches nothing and the insert runs.
            if (intErrorNumero <= 0)
            {
                sql = @"insert into MarcasDescuentos (MarcaId, Descuento,marcas)
                    values ('" + EscaparTexto(MarcaId) + "', '" + dblDescuento.ToString().Replace(",", ".") + "','" + EscaparTexto(Marca) + "')";

                objBD.SQLExecuteLite2(sql);
            }

        }
        /// <summary>
        /// Changes price and quantity on existing lines of one sale in ventaspedidosrenglones.
        /// There is no insert branch, so a line that does not exist stays missing.
        /// </summary>
        public void SetPreciosPresupuesto(string lngArticulo, double cantidad, double precio, double ventaid, string nombre)
        {
            long intErrorNumero = 0;
            string sql = "";
            // Any article other than "1" matches every line of that article in the sale. Article
            // "1" also has to match Nombre. Example: lngArticulo "1" with nombre "Flete" updates
            // only the article-1 lines named Flete in that sale, and leaves other article-1 lines
            // alone.
            if (lngArticulo != "1")
                sql = "update ventaspedidosrenglones set precio= '" + precio.ToString().Replace(",", ".") + "',cantidad='" + cantidad.ToString().Replace(",", ".") + "'   where ArticuloId= '" + EscaparTexto(lngArticulo) + "' and VentaId= '" + ventaid + "'";
            else
                sql = "update ventaspedidosrenglones set precio= '" + precio.ToString().Replace(",", ".") + "',cantidad='" + cantidad.ToString().Replace(",", ".") + "'   where ArticuloId= '" + EscaparTexto(lngArticulo) + "' and VentaId= '" + ventaid + "' and Nombre= '" + EscaparTexto(nombre) + "'";


            intErrorNumero = 0;
            if (sql != "")
                intErrorNumero = objBD.SQLLiteExecutetoInt(sql);


        }
        /// <summary>
        /// Same update-then-insert pattern as SetMarcasDescuentos, on MarcasVista; dblVer is stored
        /// in "ver".
        /// </summary>
        public void SetMarcasVer(string MarcaId, string Marca, double dblVer, double dblRentabilidad)
        {
            long intErrorNumero = 0;
            string sql = "";

            sql = "update MarcasVista set ver= '" + dblVer + "',marcas='" + EscaparTexto(Marca) + "'   where MarcaId= '" + EscaparTexto(MarcaId) + "'";

            intErrorNumero = 0;
            if (sql != "")
                intErrorNumero = objBD.SQLLiteExecutetoInt2(sql);
            if (intErrorNumero <= 0)
            {
                sql = @"insert into MarcasVista (MarcaId, ver,marcas)
                    values ('" + EscaparTexto(MarcaId) + "', '" + dblVer + "','" + EscaparTexto(Marca) + "')";

                objBD.SQLExecuteLite2(sql);
            }

        }
        /// <summary>
        /// Same update-then-insert pattern, keyed by category id; Rubro holds the category name and
        /// dblVer the visibility value.
        /// </summary>
        public void SetRubrosVer(string RubroId, string Rubro, double dblVer, double dblRentabilidad)
        {
            long intErrorNumero = 0;
            string sql = "";

            sql = "update RubrosVista set ver= '" + dblVer + "',Rubros='" + EscaparTexto(Rubro) + "'   where rubroId= '" + EscaparTexto(RubroId) + "'";

            intErrorNumero = 0;
            if (sql != "")
                intErrorNumero = objBD.SQLLiteExecutetoInt2(sql);
            if (intErrorNumero <= 0)
            {
                sql = @"insert into RubrosVista (RubroId, ver,rubros)
                    values ('" + EscaparTexto(RubroId) + "', '" + dblVer + "','" + EscaparTexto(Rubro) + "')";

                objBD.SQLExecuteLite2(sql);
            }

        }
        /// <summary>
        /// Same update-then-insert pattern on MarcasRentabilidad keyed by MarcaId. Note the
        /// parameter order: the profitability value comes before the brand name here, unlike the
        /// other Set methods.
        /// </summary>
        public void SetMarcasRentabilidad(string MarcaId, double dblRentabilidad, string Marca)
        {
            long intErrorNumero = 0;
            string sql = "";

            // Written with a decimal point as in SetMarcasDescuentos, so 35,5 under a comma
            // culture is stored as '35.5'.
            sql = "update MarcasRentabilidad set Rentabilidad= '" + dblRentabilidad.ToString().Replace(",", ".") + "',marcas='" + EscaparTexto(Marca) + "' where MarcaId= '" + EscaparTexto(MarcaId) + "'";

            intErrorNumero = 0;
            if (sql != "")
                intErrorNumero = objBD.SQLLiteExecutetoInt2(sql);
            if (intErrorNumero <= 0)
            {
                sql = @"insert into MarcasRentabilidad (MarcaId, Rentabilidad,marcas)
                    values ('" + EscaparTexto(MarcaId) + "', '" + dblRentabilidad.ToString().Replace(",", ".") + "','" + EscaparTexto(Marca) + "')";
                objBD.SQLExecuteLite2(sql);
            }
        }
        /// <summary>
        /// Actualiza el factor de precio de los artículos en la lista de precios indicada. Si el factor es cero, quita los artículos de la lista.
        /// </summary>
        /// <param name="intListaPrecios">Código de la lista de precios a actualizar.</param>
        /// <param name="dblFactorPrecio">Porcentaje de aumento.</param>
        /// <param name="strArticuloDesde">Artículo desde. Esta vacío si se tildó todos. Si todos, no se usara el parámetro en la consulta.</param>
        /// <param name="strArticuloHasta">Artículo hasta. Esta vacío si se tildó todos. Si todos, no se usara el parámetro en la consulta.</param>
        public void SetPjeDescuentoListaPrecios(int intListaPrecios, double dblFactorPrecio, string strArticuloDesde, string strArticuloHasta)
        {
            string strSql = "";

            using (SQLiteConnection cn = D_GeneralBD.CreateConnectionLite())
            {
                cn.Open();
                using (SQLiteCommand cmd = new SQLiteCommand())
                {
                    cmd.Connection = cn;

                    // A factor of zero removes the matching articles from the list. Any other
                    // factor first updates the rows already in the list, then adds the missing
                    // ones.
                    if (dblFactorPrecio == 0)
                    {

                        // The "where 1= 1" lets each optional filter below begin with "and"
                        // whether or not the other filter is present. The parenthesis of the
                        // subquery is closed after the filters.
                        strSql = @"delete from ListasPreciosArticulos
                        where ListaPreciosId= @intListaPrecios and ArticuloId in (select Id from Articulos where 1= 1";
                        if (strArticuloDesde != "")
                        {
                            // Both bounds are inclusive string comparisons on Nombre. Example:
                            // Desde "A" and Hasta "C" keep "Azucar" and "C" but drop "Cafe",
                            // because "Cafe" sorts after "C". An empty bound leaves that side
                            // open.
                            strSql += @"  and Nombre >= @strArticuloDesde";
                        }
                        if (strArticuloHasta != "")
                        {
                            strSql += @" and Nombre <= @strArticuloHasta";
                        }
                        strSql += ")";

                        cmd.CommandText = strSql;
                        cmd.Parameters.AddWithValue("@strArticuloDesde", strArticuloDesde);
                        cmd.Parameters.AddWithValue("@strArticuloHasta", strArticuloHasta);
                        cmd.Parameters.AddWithValue("@intListaPrecios", intListaPrecios);
                        cmd.ExecuteNonQuery();
                    }
                    else
                    {
                        // The update touches every article in the range that already has a row in
                        // this list, inactive ones included.
                        strSql = @"update ListasPreciosArticulos set FactorPrecio= @dblFactorPrecio 
                    where ListaPreciosId= @intListaPrecios 
                    and ArticuloId in (select Id from Articulos where 1= 1";
                        if (strArticuloDesde != "")
                        {
                            strSql += @"  and Nombre >= @strArticuloDesde";
                        }
                        if (strArticuloHasta != "")
                        {
                            strSql += @" and Nombre <= @strArticuloHasta";
                        }
                        strSql += ")";


                        cmd.CommandText = strSql;
                        cmd.Parameters.AddWithValue("@strArticuloDesde", strArticuloDesde);
                        cmd.Parameters.AddWithValue("@strArticuloHasta", strArticuloHasta);
                        cmd.Parameters.AddWithValue("@intListaPrecios", intListaPrecios);
                        cmd.Parameters.AddWithValue("@dblFactorPrecio", dblFactorPrecio);
                        cmd.ExecuteNonQuery();

                        // Adds a row at the new factor for each active article (Inactivo = 0) in
                        // the range. The optional filters join directly onto the Inactivo
                        // condition, since this statement has no subquery to close.
                        strSql = @"insert into ListasPreciosArticulos (ListaPreciosId, ArticuloId, FactorPrecio)
                    select @intListaPrecios , Id, @dblFactorPrecio
                    from Articulos where Inactivo= 0";
                        if (strArticuloDesde != "")
                        {
                            strSql += @"  and Nombre >= @strArticuloDesde";
                        }
                        if (strArticuloHasta != "")
                        {
                            strSql += @" and Nombre <= @strArticuloHasta";
                        }

                        // Articles that already have a row in this list are skipped, including the
                        // ones just updated, so this insert does not create a second row for them.
                        strSql += @" and Id not in (select ArticuloId from ListasPreciosArticulos where ListaPreciosId= @intListaPrecios)";


                        cmd.CommandText = strSql;
                        cmd.Parameters.AddWithValue("@strArticuloDesde", strArticuloDesde);
                        cmd.Parameters.AddWithValue("@strArticuloHasta", strArticuloHasta);
                        cmd.Parameters.AddWithValue("@intListaPrecios", intListaPrecios);
                        cmd.Parameters.AddWithValue("@dblFactorPrecio", dblFactorPrecio);
                        cmd.ExecuteNonQuery();
                    }
                }
            }
        }

    }

}
