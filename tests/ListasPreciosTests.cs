/*
 * Tests for price lists, per-article price factors and the list reports, brand discount, profit
 * and visibility settings, budget line prices, and the brand catalogue, all run against the shared
 * test database. Each test seeds rows through the business classes, or through SQL where no class
 * writes them, and then reads them back. Reads go through BaseDatos.Columna, which shows decimals
 * with a comma ("0,9"), or through SQL concatenation, which shows them with a dot ("0.9").
 * Articulos gives the article Ids 1 to 4 that later calls and queries refer to by number.
 */
using System;
using System.Data;
using System.Linq;
using Kiosco.Datos;
using Selnelio.Datos;
using Selnelio.Entidades;
using Xunit;

namespace Kiosco.Tests
{
    /// <summary>
    /// xUnit runs the classes of one collection one at a time, so tests here and in the other "bd"
    /// classes never touch the single database at once.
    /// </summary>
    [Collection("bd")]
    public class ListasPreciosTests
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so these objects are never shared between
        /// tests.
        /// </summary>
        readonly N_ListaPrecios listas = new N_ListaPrecios();
        readonly D_Manager bd = new D_Manager();

        public ListasPreciosTests(BaseDatos baseDatos)
        {
            // Runs before every test, because the constructor runs once per test, so no test sees
            // rows written by another.
            baseDatos.Reset();
        }

        /// <summary>Yerba (1), Azucar (2), Cafe (3) and Te (4), which is not active, through N_Articulos.Add.</summary>
        static void Articulos()
        {
            // The four articles get Ids 1 to 4 in this order, and the tests rely on those numbers
            // (for example "1:0.9" below is Yerba).
            var articulos = new Kiosco.Negocios.N_Articulos();
            articulos.Add(new E_Articulo { Nombre = "Yerba", Precio = 100, Activo = 1, CodigoBarra = "779001" });
            articulos.Add(new E_Articulo { Nombre = "Azucar", Precio = 50, Activo = 1, CodigoBarra = "779002" });
            articulos.Add(new E_Articulo { Nombre = "Cafe", Precio = 80, Activo = 1, CodigoBarra = "779003" });
            // Te is inactive: GetArticulosListasPrecios leaves it out, but the report and
            // GetArticulosLista still list it.
            articulos.Add(new E_Articulo { Nombre = "Te", Precio = 30, Activo = 0, CodigoBarra = "779004" });
        }

        [Fact]
        public void ListasSeAgreganLeenYCambian()
        {
            listas.Add(new E_ListaPrecio { Nombre = "Mayorista", Abreviacion = "MAY", DescuentoVisible = true, Activo = true, Bonificacion = 5.5 });
            var lista = Assert.Single(listas.GetFirst());
            // Assert.Equal compares the boxed values one by one, so each expected value must have
            // the property's exact type (bool, double).
            Assert.Equal(new object[] { "Mayorista", "MAY", true, true, 5.5 }, new object[] { lista.Nombre, lista.Abreviacion, lista.DescuentoVisible, lista.Activo, lista.Bonificacion });

            lista.Nombre = "Minorista";
            lista.DescuentoVisible = false;
            lista.Activo = false;
            lista.Bonificacion = 2;
            // Abreviacion is not changed, so the reread row must still carry "MAY".
            listas.Update(lista);
            var leida = Assert.Single(listas.GetOne(lista.Id));
            // The expected value is 2.0 rather than 2 so it matches the boxed double of
            // Bonificacion.
            Assert.Equal(new object[] { "Minorista", "MAY", false, false, 2.0 }, new object[] { leida.Nombre, leida.Abreviacion, leida.DescuentoVisible, leida.Activo, leida.Bonificacion });
        }

        [Fact]
        public void ArticulosEnHastaCincoListasYReporteDeUnaLista()
        {
            Articulos();
            // A name range from "Yerba" to "Yerba" touches only that article. A factor of 0.9 on
            // price 100 gives 90 in the report below.
            listas.SetPjeDescuentoListaPrecios(1, 0.9, "Yerba", "Yerba");
            listas.SetPjeDescuentoListaPrecios(2, 0.8, "Yerba", "Yerba");
            listas.SetPjeDescuentoListaPrecios(1, 0.5, "Azucar", "Azucar");

            // Lists 1 and 2 are requested and the other slots are 0. Gral holds the list 1 factors
            // and L2 the list 2 factors; an article with no factor shows 0, and the rows come
            // sorted by name.
            var todas = listas.GetArticulosListasPrecios(1, 2, 0, 0, 0, "", "", 0);
            Assert.Equal(new[] { "Azucar", "Cafe", "Yerba" }, BaseDatos.Columna(todas, "Nombre"));
            Assert.Equal(new[] { "0,5", "0", "0,9" }, BaseDatos.Columna(todas, "Gral"));
            Assert.Equal(new[] { "0", "0", "0,8" }, BaseDatos.Columna(todas, "L2"));
            Assert.Equal(new[] { "0", "0", "0" }, BaseDatos.Columna(todas, "L5"));
            // The name range "Azucar" to "Cafe" is inclusive at both ends and leaves Yerba out.
            Assert.Equal(new[] { "Azucar", "Cafe" }, BaseDatos.Columna(listas.GetArticulosListasPrecios(1, 0, 0, 0, 0, "Azucar", "Cafe", 0), "Nombre"));
            // With the last argument set to 1 only Yerba remains. It is the one article with a
            // factor in both list 1 and list 2, while Azucar has a factor only in list 1.
            Assert.Equal(new[] { "Yerba" }, BaseDatos.Columna(listas.GetArticulosListasPrecios(1, 2, 3, 4, 5, "", "", 1), "Nombre"));

            // Cafe and Te, not in list 1, keep their base price.
            var reporte = listas.GetRptListaPrecios(1);
            // The report follows article Id order, not name order, and includes the inactive Te.
            Assert.Equal(new[] { "Yerba", "Azucar", "Cafe", "Te" }, BaseDatos.Columna(reporte, "Articulo"));
            Assert.Equal(new[] { "779001", "779002", "779003", "779004" }, BaseDatos.Columna(reporte, "CodigoBarras"));
            Assert.Equal(new[] { "", "", "", "" }, BaseDatos.Columna(reporte, "Linea"));
            // PrecioLista is the base price times the list 1 factor: Yerba 100×0.9=90 and Azucar
            // 50×0.5=25.
            Assert.Equal(new[] { "90", "25", "80", "30" }, BaseDatos.Columna(reporte, "PrecioLista"));
        }

        [Fact]
        public void ArticulosDeUnaListaPorNombreCodigoYDesde()
        {
            Articulos();
            // A factor above 1 raises the price: 100×1.15 gives 115.
            listas.SetPjeDescuentoListaPrecios(1, 1.15, "Yerba", "Yerba");
            // This factor goes to list 2, so Azucar keeps its base price in list 1.
            listas.SetPjeDescuentoListaPrecios(2, 2, "Azucar", "Azucar");
            var lista = new N_listasPreciosArticulos();

            // "Y%" is a LIKE pattern on the name.
            var yerba = lista.GetArticulosLista(1, "Y%", "", 0, "");
            Assert.Equal(new[] { "Yerba" }, BaseDatos.Columna(yerba, "Nombre"));
            Assert.Equal(new[] { "1,15" }, BaseDatos.Columna(yerba, "FactorPrecio"));
            // Compared to 6 decimals because 100×1.15 in floating point is not exactly 115.
            Assert.Equal(115.0, (double)yerba.Rows[0]["PrecioLista"], 6);
            // The fourth argument 2 picks Azucar by Id. Its list 1 price is the base 50 because
            // its factor 2 belongs to list 2.
            Assert.Equal(new[] { "50" }, BaseDatos.Columna(lista.GetArticulosLista(1, "", "", 2, ""), "PrecioLista"));
            // The barcode is passed already wrapped in single quotes.
            Assert.Equal(new[] { "Cafe" }, BaseDatos.Columna(lista.GetArticulosLista(1, "", "", 0, "'779003'"), "Nombre"));
            // Passing "Azucar" as the third argument leaves Azucar itself out and keeps the later
            // names Cafe, Te and Yerba, the inactive Te included.
            Assert.Equal(new[] { "Cafe", "Te", "Yerba" }, BaseDatos.Columna(lista.GetArticulosLista(1, "%", "Azucar", 0, ""), "Nombre"));
        }

        [Fact]
        public void PorcentajeDeUnaListaEnUnRangoDeNombres()
        {
            Articulos();
            // Builds "ArticuloId:Factor" pairs for list 1. The concatenation happens in SQL, so
            // decimals use a dot.
            Func<string> factores = () => string.Join(" ", BaseDatos.Columna(bd.GetDTLite("select ArticuloId || ':' || FactorPrecio as f from ListasPreciosArticulos where ListaPreciosId=1 order by ArticuloId"), "f"));

            // Empty bounds apply the factor to all four articles, the inactive Te included.
            listas.SetPjeDescuentoListaPrecios(1, 0.9, "", "");
            Assert.Equal("1:0.9 2:0.9 3:0.9 4:0.9", factores());
            // "A" to "D" covers Azucar (2) and Cafe (3) only, so Yerba and Te keep 0.9.
            listas.SetPjeDescuentoListaPrecios(1, 0.75, "A", "D");
            Assert.Equal("1:0.9 2:0.75 3:0.75 4:0.9", factores());
            // A factor of 0 deletes the list rows of the articles in the range instead of storing
            // 0.
            listas.SetPjeDescuentoListaPrecios(1, 0, "A", "D");
            Assert.Equal("1:0.9 4:0.9", factores());
        }

        [Fact]
        public void AjustesDeMarcasRubrosYPresupuesto()
        {
            // The discount arrives as a string with a decimal comma, "12,5", and reads back as
            // 12.5.
            listas.SetMarcasDescuentos("5", "Arcor", "12,5", 0);
            Assert.Equal(12.5, listas.GetMarcasDescuento("5"));
            // Setting the same brand again replaces its discount.
            listas.SetMarcasDescuentos("5", "Arcor", "15", 0);
            Assert.Equal(15, listas.GetMarcasDescuento("5"));
            // A brand with no stored discount reads as 0.
            Assert.Equal(0, listas.GetMarcasDescuento("6"));
            listas.SetMarcasRentabilidad("5", "Arcor", 0, 30.5);
            Assert.Equal(30.5, listas.GetMarcasRentabilidad("5"));
            listas.SetMarcasDescuentos("7", "Felfort", "2,5", 0);
            var segundaBase = new DataTable();
            // These values are found through the CreateConnectionLite2 connection. typeof shows
            // that the "2,5" string is stored as the real 2.5, not as text.
            using (var cnn = D_GeneralBD.CreateConnectionLite2())
            using (var da = new System.Data.SQLite.SQLiteDataAdapter("select typeof(Descuento) || ' ' || Descuento from MarcasDescuentos where MarcaId='7' union all select typeof(Rentabilidad) || ' ' || Rentabilidad from MarcasRentabilidad", cnn))
                da.Fill(segundaBase);
            Assert.Equal(new[] { "real 2.5", "real 30.5" }, BaseDatos.Columna(segundaBase, segundaBase.Columns[0].ColumnName));
            Assert.Equal(0, listas.GetMarcasRentabilidad("6"));

            // The second call for brand 5 replaces both the flag and the name, leaving the single
            // row "5/0.0/Arcor SA". ver is stored as a real.
            listas.SetMarcasVer("5", "Arcor", 1, 0);
            listas.SetMarcasVer("5", "Arcor SA", 0, 0);
            listas.SetRubrosVer("3", "Bebidas", 1, 0);
            var segunda = new DataTable();
            using (var cnn = D_GeneralBD.CreateConnectionLite2())
            using (var da = new System.Data.SQLite.SQLiteDataAdapter(@"select group_concat(MarcaId || '/' || ver || '/' || Marcas) from MarcasVista union all
                select group_concat(RubroId || '/' || ver || '/' || Rubros) from RubrosVista", cnn))
                da.Fill(segunda);
            Assert.Equal(new[] { "5/0.0/Arcor SA", "3/1.0/Bebidas" }, BaseDatos.Columna(segunda, segunda.Columns[0].ColumnName));

            // Order 4's lines; nothing in the build writes their Nombre.
            var renglones = new D_VentasPedidosRenglones();
            foreach (var articulo in new[] { 7, 1, 1 })
                renglones.InsertarDetalle(new E_VentasRenglon { VentaId = 4, ArticuloId = articulo, Cantidad = 1, Precio = 5 });
            bd.SQLExecuteLite("update VentasPedidosRenglones set Nombre = case Id when 1 then 'Galletitas' when 2 then 'Varios' else 'Otro' end");
            // Article 7 has one line, so Galletitas becomes 1.5 × 99.5.
            listas.SetPreciosPresupuesto("7", 1.5, 99.5, 4, "");
            listas.SetPreciosPresupuesto("1", 2, 7.25, 4, "Otro");
            Assert.Equal("Galletitas:1.5x99.5 Varios:1.0x5.0 Otro:2.0x7.25", BaseDatos.Valor("select group_concat(Nombre || ':' || Cantidad || 'x' || Precio, ' ') from (select * from VentasPedidosRenglones order by Id)"));
        }

        [Fact]
        public void MarcasSeAgreganLeenCambianYBorran()
        {
            var marcas = new N_Marcas();
            marcas.Add(new E_Marca { Nombre = "Quilmes", Descuento = 12.5 });
            marcas.Add(new E_Marca { Nombre = "Arcor", Descuento = 5, MarcaId = "A" });
            // GetAll returns the brands by name: Arcor comes first although Quilmes was added
            // first.
            Assert.Equal(new[] { "Arcor", "Quilmes" }, marcas.GetAll().Select(m => m.Nombre));
            // GetFirst returns Quilmes, the first brand added.
            var primera = Assert.Single(marcas.GetFirst());
            Assert.Equal(new object[] { "Quilmes", 12.5 }, new object[] { primera.Nombre, primera.Descuento });

            primera.Nombre = "Quilmes Cristal";
            primera.Descuento = 7.25;
            marcas.Update(primera);
            var leida = Assert.Single(marcas.GetOne(primera.Id));
            Assert.Equal(new object[] { "Quilmes Cristal", 7.25 }, new object[] { leida.Nombre, leida.Descuento });
            // Delete takes an int, so Id is cast. Afterwards GetOne is empty and only Arcor
            // remains.
            marcas.Delete((int)primera.Id);
            Assert.Empty(marcas.GetOne(primera.Id));
            Assert.Single(marcas.GetAll());
        }
    }
}
