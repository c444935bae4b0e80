/*
 * Tests the article catalogue through N_Articulos, stock posting through D_Articulos and
 * price-list pricing through N_Articulos.ObtenerProducto, on a database rebuilt before each test.
 * Articles get ids 1, 2, 3 in insert order, and the tests pass those ids as literals. Columns that
 * E_Articulo does not fill, such as dun, the per-depot stock and the codes, are written with raw
 * SQL through D_Manager before the lookups read them back.
 */
using System;
using Kiosco.Datos;
using Kiosco.Negocios;
using Xunit;

namespace Kiosco.Tests
{
    /// <summary>
    /// Shares the BaseDatos fixture with the other test classes. BaseDatos turns off parallel runs
    /// for the whole assembly, so no two classes work on the same SQLite files at once.
    /// </summary>
    [Collection("bd")]
    public class ArticulosTests
    {
        readonly N_Articulos articulos = new N_Articulos();
        /// <summary>
        /// Runs raw SQL and reads on the main database, the one SQLExecuteLite built the schema on.
        /// </summary>
        readonly D_Manager bd = new D_Manager();

        public ArticulosTests(BaseDatos baseDatos)
        {
            // The fixture is built once per collection, so each test calls Reset again to start
            // from empty tables.
            baseDatos.Reset();
        }

        /// <summary>Yerba (1), Azucar (2) and Cafe (3), all active.</summary>
        void TresArticulos()
        {
            articulos.Add(new E_Articulo { Codigo = "A1", Nombre = "Yerba", CodigoBarra = "779001", Precio = 100, Costo = 60, Activo = 1, Iva = true, PjeIva = 21, Stock = 10 });
            articulos.Add(new E_Articulo { Codigo = "A2", Nombre = "Azucar", CodigoBarra = "779002", Precio = 50, Costo = 30, Activo = 1, PjeIva = 10.5, Stock = 5, SePesa = true });
            // Cafe gets no Costo, Iva or PjeIva, so those keep their defaults; Azucar is the only
            // article sold by weight.
            articulos.Add(new E_Articulo { Codigo = "A3", Nombre = "Cafe", CodigoBarra = "779003", Precio = 80, Activo = 1, Stock = 8 });
        }

        int Stock(int id)
        {
            // Stock compares as an int, which is how E_Articulo holds it; ObtenerProducto gives
            // the same figure as a double.
            return articulos.GetOne(id, 0)[0].Stock;
        }

        [Fact]
        public void CatalogoDeArticulos()
        {
            articulos.Add(new E_Articulo { Codigo = "A1", Nombre = "Yerba", CodigoBarra = "779001", Precio = 100, Costo = 60, Activo = 1, Iva = true, PjeIva = 21, Stock = 10 });
            articulos.Add(new E_Articulo { Codigo = "A2", Nombre = "Azucar", CodigoBarra = "779002", Precio = 50, Costo = 30, Activo = 1, PjeIva = 10.5, Stock = 5, SePesa = true });
            // Gives Azucar the DUN 17 that GetOnebyDun and ObtenerProductobyDUN look up.
            bd.SQLExecuteLite("update articulos set dun=17 where id=2");
            // A price list exists while the lookups below run, and GetAll still returns one row
            // per article.
            new N_ListaPrecios().Add(new E_ListaPrecio { Nombre = "Mayorista", Abreviacion = "MAY", Activo = true });

            // GetAll keeps insert order, and GetFirst returns only the first article.
            Assert.Equal(new[] { "Yerba", "Azucar" }, articulos.GetAll().ConvertAll(a => a.Nombre));
            Assert.Equal("Yerba", Assert.Single(articulos.GetFirst()).Nombre);
            var yerba = Assert.Single(articulos.GetOnebyEan("779001"));
            Assert.Equal(new object[] { "A1", 100.0, 60.0, true, 21.0, 10 }, new object[] { yerba.Codigo, yerba.Precio, yerba.Costo, yerba.Iva, yerba.PjeIva, yerba.Stock });
            Assert.Equal("Yerba", Assert.Single(articulos.GetOne(yerba.Id, 0)).Nombre);
            // A second argument of 0 or 1 returns the same single row here.
            Assert.Equal("Yerba", Assert.Single(articulos.GetOne(yerba.Id, 1)).Nombre);
            // The search matches "zuc" inside "Azucar", not only at the start of the name.
            var azucar = Assert.Single(articulos.GetOnebyName("zuc"));
            Assert.True(azucar.SePesa);
            Assert.Equal(azucar.Id, Assert.Single(articulos.GetOnebyDun(17)).Id);

            yerba.Nombre = "Yerba mate";
            yerba.Codigo = "Y1";
            articulos.Update(yerba);
            yerba.Stock = 7;
            articulos.UpdateStock(yerba);
            yerba.Precio = 120;
            articulos.UpdatePrecio(yerba);
            yerba.Costo = 70;
            articulos.UpdateCosto(yerba);
            // Read back after all four writes. Update set the name and code, and each later update
            // method changed only its own column: stock 7, price 120, cost 70, with nothing
            // reverted.
            var leida = articulos.GetOne(yerba.Id, 0)[0];
            Assert.Equal(new object[] { "Yerba mate", "Y1", 7, 120.0, 70.0 }, new object[] { leida.Nombre, leida.Codigo, leida.Stock, leida.Precio, leida.Costo });

            // Delete takes an int, so the Id is cast.
            articulos.Delete((int)azucar.Id);
            Assert.Equal("Yerba mate", Assert.Single(articulos.GetAll()).Nombre);
        }

        [Fact]
        public void StockTrasUnaVenta()
        {
            TresArticulos();
            var ventas = new D_Ventas();
            var renglones = new D_VentasRenglones();
            // Creates an empty sale header and returns its id, which the sale lines point to.
            int venta = ventas.InsertarCabecera();
            renglones.InsertarDetalle(new E_VentasRenglon { VentaId = venta, ArticuloId = 1, Cantidad = 2, Precio = 100 });
            // Two lines for article 1, so that sale takes 2 + 3 = 5 units of it.
            renglones.InsertarDetalle(new E_VentasRenglon { VentaId = venta, ArticuloId = 1, Cantidad = 3, Precio = 100 });
            renglones.InsertarDetalle(new E_VentasRenglon { VentaId = venta, ArticuloId = 2, Cantidad = 4, Precio = 50 });
            var stock = new D_Articulos();

            // Subtracts each line: Yerba 10 - 5 = 5, Azucar 5 - 4 = 1. Cafe has no line and stays
            // at 8. The call returns true.
            Assert.True(stock.ActualizarStock(venta, "-", "V", false, 0));
            Assert.Equal(new[] { 5, 1, 8 }, new[] { Stock(1), Stock(2), Stock(3) });
            // "+" on the same sale adds the quantities back, restoring 10, 5 and 8.
            stock.ActualizarStock(venta, "+", "V", false, 0);
            Assert.Equal(new[] { 10, 5, 8 }, new[] { Stock(1), Stock(2), Stock(3) });
            // With "C" and true, all three stocks stay where they were.
            stock.ActualizarStock(venta, "-", "C", true, 0);
            Assert.Equal(new[] { 10, 5, 8 }, new[] { Stock(1), Stock(2), Stock(3) });

            // Without stock: taken off twice and moved to stockenduda, with an internal movement per article.
            stock.ActualizarStock(venta, "-", "V", true, 0);
            // Yerba 10 - 5 - 5 = 0 and Azucar 5 - 4 - 4 = -3. Cafe has no line and is untouched.
            Assert.Equal(new[] { 0, -3, 8 }, new[] { Stock(1), Stock(2), Stock(3) });
            var enDuda = bd.GetDTLite("select StockEnDuda from articulos order by id");
            // StockEnDuda holds each article's sold quantity, 5 and 4. SQLite returns these
            // integers as longs.
            Assert.Equal(new object[] { 5L, 4L, 0L }, new[] { enDuda.Rows[0][0], enDuda.Rows[1][0], enDuda.Rows[2][0] });
            var internos = bd.GetDTLite("select ArticuloId, Cantidad, StockOrigenId, StockDestinoId from stockmovimientosinternos order by ArticuloId");
            Assert.Equal(2, internos.Rows.Count);
            // Yerba's movement carries quantity 5, with origin stock 1 and destination stock 7.
            Assert.Equal(new object[] { 1L, 5.0, 1L, 7L }, internos.Rows[0].ItemArray);
        }

        [Fact]
        public void ProductoPrecioSegunListaDePrecios()
        {
            TresArticulos();
            var listas = new N_ListaPrecios();
            listas.Add(new E_ListaPrecio { Nombre = "Mayorista", Abreviacion = "MAY", Activo = true });
            listas.Add(new E_ListaPrecio { Nombre = "Promo", Abreviacion = "PRO", Activo = true, DescuentoVisible = true });
            // The multipliers are per price list and article range: list 1 pays 0.9 of Yerba, list
            // 2 pays 0.8 of Yerba, and list 1 pays 0.5 of Azucar.
            listas.SetPjeDescuentoListaPrecios(1, 0.9, "Yerba", "Yerba");
            listas.SetPjeDescuentoListaPrecios(2, 0.8, "Yerba", "Yerba");
            listas.SetPjeDescuentoListaPrecios(1, 0.5, "Azucar", "Azucar");
            bd.SQLExecuteLite("update articulos set dun=17 where id=2");

            // List 1 prices Yerba at 100 × 0.9 = 90 and shows no discount percentage. Stock comes
            // back as the double 10.0.
            var mayorista = articulos.ObtenerProducto(1, 0, 0, 1);
            Assert.Equal(new object[] { "1", "Yerba", 90.0, 0.0, "779001", true, 21.0, 10.0, 60.0 },
                new object[] { mayorista.Id, mayorista.Nombre, mayorista.Precio, mayorista.PjeDescuento, mayorista.CodigoBarra, mayorista.Iva, mayorista.PjeIva, mayorista.Stock, mayorista.Costo });
            // A second argument of 75 replaces the list price with 75.
            Assert.Equal(75.0, articulos.ObtenerProducto(1, 75, 0, 1).Precio);
            // List 3 does not exist, so Yerba keeps its base price of 100.
            Assert.Equal(100.0, articulos.ObtenerProducto(1, 0, 0, 3).Precio);

            // Both code lookups close every SQLite connection they open.
            Assert.Equal(0, BaseDatos.ConexionesQueDeja(() => articulos.ObtenerProductobyEAN("779001", 2)));
            Assert.Equal(0, BaseDatos.ConexionesQueDeja(() => articulos.ObtenerProductobyDUN(17, 1)));
            var promo = articulos.ObtenerProductobyEAN("779001", 2);
            // "Promo" has DescuentoVisible, so the price stays at 100 and the 0.8 multiplier shows
            // as PjeDescuento 20.
            Assert.Equal(new object[] { "1", 100.0, 20.0, 21.0 }, new object[] { promo.Id, promo.Precio, promo.PjeDescuento, promo.PjeIva });
            var azucar = articulos.ObtenerProductobyDUN(17, 1);
            // Azucar found by DUN 17 on list 1: 50 × 0.5 = 25, with stock 5.
            Assert.Equal(new object[] { "2", "Azucar", 25.0, true, 5.0 }, new object[] { azucar.Id, azucar.Nombre, azucar.Precio, azucar.SePesa, azucar.Stock });

            // Codes that match no article return null rather than throwing.
            Assert.Null(articulos.ObtenerProducto(99, 0, 0, 1));
            Assert.Null(articulos.ObtenerProductobyEAN("000", 1));
            Assert.Null(articulos.ObtenerProductobyDUN(99, 1));
            // A zero, negative or empty code throws ArgumentException with one shared message,
            // whichever lookup gets it.
            foreach (Action invalido in new Action[] {
                () => articulos.ObtenerProducto(0, 0, 0, 1),
                () => articulos.ObtenerProductobyEAN("", 1),
                () => articulos.ObtenerProductobyDUN(-1, 1),
                () => articulos.ObtenerProducto("") })
                Assert.Equal("Error a obtener los productos. El código es inválido.", Assert.Throws<ArgumentException>(invalido).Message);
        }

        [Fact]
        public void StockPorDepositoYProductoPorCodigoInterno()
        {
            TresArticulos();
            // Article 4 has only a name, so its per-depot stock columns keep their defaults.
            articulos.Add(new E_Articulo { Nombre = "Sin stock" });
            // Codes, brands and stock per depot: nothing in the build writes these columns.
            bd.SQLExecuteLite(@"update articulos set codigoparticular='P'||id, MarcaId='M'||id, codigoarticulo='C'||id;
                update articulos set stock_pico=2, stock_mdp=3, _id=1 where id=1;
                update articulos set stock_pico=0, stock_mdp=1 where id=2;
                update articulos set stock_pico=1, stock_mdp=0 where id=3;
                insert into marcas (codigomarca, descripcion) values ('M1', 'La Tranquera')");

            Assert.Equal(new[] { 0, 1, 2, 3 }, new[] { articulos.ObtenerStock("P1"), articulos.ObtenerStock("P2"), articulos.ObtenerStock("P3"), articulos.ObtenerStock("P4") });
            var yerba = articulos.ObtenerProducto("P1");
            // Yerba's stock reads 5.0, the sum of stock_pico 2 and stock_mdp 3. MarcaId is "M1"
            // because marcas has a row for M1.
            Assert.Equal(new object[] { "P1", "Yerba", 100.0, 5.0, "M1" }, new object[] { yerba.Id, yerba.Nombre, yerba.Precio, yerba.Stock, yerba.MarcaId });
            // No marcas row exists for M2, so Azucar's MarcaId comes back empty.
            Assert.Equal("", articulos.ObtenerProducto("P2").MarcaId);
            var porId = articulos.ObtenerProducto("1");
            // The text "1" finds Yerba, whose id and _id are both 1. Its Stock here reads 1.0, not
            // the 5.0 of the P1 lookup.
            Assert.Equal(new object[] { "Yerba", 1.0 }, new object[] { porId.Nombre, porId.Stock });
            Assert.Null(articulos.ObtenerProducto("P9"));
        }
    }
}
