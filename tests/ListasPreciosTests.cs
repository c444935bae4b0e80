using System;
using System.Data;
using System.Linq;
using Kiosco.Datos;
using Selnelio.Datos;
using Selnelio.Entidades;
using Xunit;

namespace Kiosco.Tests
{
    [Collection("bd")]
    public class ListasPreciosTests
    {
        readonly N_ListaPrecios listas = new N_ListaPrecios();
        readonly D_Manager bd = new D_Manager();

        public ListasPreciosTests(BaseDatos baseDatos)
        {
            baseDatos.Reset();
        }

        /// <summary>Yerba (1), Azucar (2), Cafe (3) and an inactive Te (4), in the given database.</summary>
        static string Articulos = @"insert into Articulos (Nombre, Precio, Activo, Inactivo, CodigoBarras, LineaId) values
            ('Yerba', 100, 1, 0, '779001', 1), ('Azucar', 50, 1, 0, '779002', 1), ('Cafe', 80, 1, 0, '779003', 2), ('Te', 30, 0, 1, '779004', 1)";

        [Fact]
        public void ListasSeAgreganLeenYCambian()
        {
            listas.Add(new E_ListaPrecio { Nombre = "Mayorista", Abreviacion = "MAY", DescuentoVisible = true, Activo = true, Bonificacion = 5.5 });
            var lista = Assert.Single(listas.GetFirst());
            Assert.Equal(new object[] { "Mayorista", "MAY", true, true, 5.5 }, new object[] { lista.Nombre, lista.Abreviacion, lista.DescuentoVisible, lista.Activo, lista.Bonificacion });

            lista.Nombre = "Minorista";
            lista.DescuentoVisible = false;
            lista.Activo = false;
            lista.Bonificacion = 2;
            listas.Update(lista);
            var leida = Assert.Single(listas.GetOne(lista.Id));
            Assert.Equal(new object[] { "Minorista", "MAY", false, false, 2.0 }, new object[] { leida.Nombre, leida.Abreviacion, leida.DescuentoVisible, leida.Activo, leida.Bonificacion });
        }

        [Fact]
        public void ArticulosEnHastaCincoListasYReporteDeUnaLista()
        {
            bd.SQLExecuteLite(Articulos);
            bd.SQLExecuteLite("insert into ListasPreciosArticulos (ListaPreciosId, ArticuloId, FactorPrecio) values (1, 1, 0.9), (2, 1, 0.8), (1, 2, 0.5), (1, 4, 0.5)");
            bd.SQLExecuteLite("insert into Lineas (Nombre) values ('Almacen')");

            var todas = listas.GetArticulosListasPrecios(1, 2, 0, 0, 0, "", "", 0);
            Assert.Equal(new[] { "Azucar", "Cafe", "Yerba" }, BaseDatos.Columna(todas, "Nombre"));
            Assert.Equal(new[] { "0,5", "0", "0,9" }, BaseDatos.Columna(todas, "Gral"));
            Assert.Equal(new[] { "0", "0", "0,8" }, BaseDatos.Columna(todas, "L2"));
            Assert.Equal(new[] { "0", "0", "0" }, BaseDatos.Columna(todas, "L5"));
            Assert.Equal(new[] { "Azucar", "Cafe" }, BaseDatos.Columna(listas.GetArticulosListasPrecios(1, 0, 0, 0, 0, "Azucar", "Cafe", 0), "Nombre"));
            Assert.Equal(new[] { "Yerba" }, BaseDatos.Columna(listas.GetArticulosListasPrecios(1, 2, 3, 4, 5, "", "", 1), "Nombre"));

            var reporte = listas.GetRptListaPrecios(1);
            Assert.Equal(new[] { "Yerba", "Azucar" }, BaseDatos.Columna(reporte, "Articulo"));
            Assert.Equal(new[] { "Almacen", "Almacen" }, BaseDatos.Columna(reporte, "Linea"));
            Assert.Equal(new[] { "779001", "779002" }, BaseDatos.Columna(reporte, "CodigoBarras"));
            Assert.Equal(90.0, (double)reporte.Rows[0]["PrecioLista"], 6);
        }

        [Fact]
        public void ArticulosDeUnaListaPorNombreCodigoYDesde()
        {
            bd.SQLExecuteLite(Articulos);
            bd.SQLExecuteLite("insert into ListasPreciosArticulos (ListaPreciosId, ArticuloId, FactorPrecioReal) values (1, 1, 1.1), (2, 2, 2)");
            var lista = new N_listasPreciosArticulos();

            var yerba = lista.GetArticulosLista(1, "Y%", "", 0, "");
            Assert.Equal(new[] { "Yerba" }, BaseDatos.Columna(yerba, "Nombre"));
            Assert.Equal(110.0, (double)yerba.Rows[0]["PrecioLista"], 6);
            Assert.Equal(new[] { "50" }, BaseDatos.Columna(lista.GetArticulosLista(1, "", "", 2, ""), "PrecioLista"));
            Assert.Equal(new[] { "Cafe" }, BaseDatos.Columna(lista.GetArticulosLista(1, "", "", 0, "'779003'"), "Nombre"));
            Assert.Equal(new[] { "Cafe", "Yerba" }, BaseDatos.Columna(lista.GetArticulosLista(1, "%", "Azucar", 0, ""), "Nombre"));
        }

        [Fact]
        public void PorcentajeDeUnaListaEnUnRangoDeNombres()
        {
            bd.SQLExecuteLite2(Articulos);
            bd.SQLExecuteLite2("insert into ListasPreciosArticulos (ListaPreciosId, ArticuloId, FactorPrecio) values (1, 1, 0.9), (1, 2, 0.5)");
            Func<string> factores = () => string.Join(" ", BaseDatos.Columna(Lista2(), "f"));

            listas.SetPjeDescuentoListaPrecios(1, 0.7, "A", "D");
            Assert.Equal("1:0.9 2:0.7 3:0.7", factores());
            listas.SetPjeDescuentoListaPrecios(1, 0, "A", "D");
            Assert.Equal("1:0.9", factores());
        }

        static DataTable Lista2()
        {
            var tabla = new DataTable();
            using (var cnn = D_GeneralBD.CreateConnectionLite2())
            using (var da = new System.Data.SQLite.SQLiteDataAdapter("select ArticuloId || ':' || FactorPrecio as f from ListasPreciosArticulos where ListaPreciosId=1 order by ArticuloId", cnn))
                da.Fill(tabla);
            return tabla;
        }

        [Fact]
        public void AjustesDeMarcasRubrosYPresupuesto()
        {
            listas.SetMarcasDescuentos("5", "Arcor", "12,5", 0);
            Assert.Equal(12.5, listas.GetMarcasDescuento("5"));
            listas.SetMarcasDescuentos("5", "Arcor", "15", 0);
            Assert.Equal(15, listas.GetMarcasDescuento("5"));
            Assert.Equal(0, listas.GetMarcasDescuento("6"));
            listas.SetMarcasRentabilidad("5", "Arcor", 0, 30.5);
            Assert.Equal(30.5, listas.GetMarcasRentabilidad("5"));
            Assert.Equal(0, listas.GetMarcasRentabilidad("6"));

            listas.SetMarcasVer("5", "Arcor", 1, 0);
            listas.SetMarcasVer("5", "Arcor SA", 0, 0);
            listas.SetRubrosVer("3", "Bebidas", 1, 0);
            bd.SQLExecuteLite2("insert into VentasPedidosRenglones (VentaId, ArticuloId, Nombre, Cantidad, Precio) values (4, '7', 'Galletitas', 1, 10), (4, '1', 'Varios', 1, 5), (4, '1', 'Otro', 1, 6)");
            listas.SetPreciosPresupuesto("7", 3, 99.5, 4, "");
            listas.SetPreciosPresupuesto("1", 2, 7.25, 4, "Otro");

            var segunda = new DataTable();
            using (var cnn = D_GeneralBD.CreateConnectionLite2())
            using (var da = new System.Data.SQLite.SQLiteDataAdapter(@"select group_concat(MarcaId || '/' || ver || '/' || Marcas) from MarcasVista union all
                select group_concat(RubroId || '/' || ver || '/' || Rubros) from RubrosVista union all
                select group_concat(Nombre || ':' || Cantidad || 'x' || Precio, ' ') from (select * from VentasPedidosRenglones order by Id)", cnn))
                da.Fill(segunda);
            Assert.Equal(new[] { "5/0.0/Arcor SA", "3/1.0/Bebidas", "Galletitas:3.0x99.5 Varios:1.0x5.0 Otro:2.0x7.25" }, BaseDatos.Columna(segunda, segunda.Columns[0].ColumnName));
        }

        [Fact]
        public void MarcasSeAgreganLeenCambianYBorran()
        {
            var marcas = new N_Marcas();
            marcas.Add(new E_Marca { Nombre = "Quilmes", Descuento = 10 });
            marcas.Add(new E_Marca { Nombre = "Arcor", Descuento = 5, MarcaId = "A" });
            Assert.Equal(new[] { "Arcor", "Quilmes" }, marcas.GetAll().Select(m => m.Nombre));
            var primera = Assert.Single(marcas.GetFirst());
            Assert.Equal(new object[] { "Quilmes", 10.0 }, new object[] { primera.Nombre, primera.Descuento });

            primera.Nombre = "Quilmes Cristal";
            primera.Descuento = 12;
            marcas.Update(primera);
            var leida = Assert.Single(marcas.GetOne(primera.Id));
            Assert.Equal(new object[] { "Quilmes Cristal", 12.0 }, new object[] { leida.Nombre, leida.Descuento });
            marcas.Delete((int)primera.Id);
            Assert.Empty(marcas.GetOne(primera.Id));
            Assert.Single(marcas.GetAll());
        }
    }
}
