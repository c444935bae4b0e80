/*
 * Tests for the supplier catalogue, purchase headers and their lines with the stock movements
 * those lines write, tax retentions, and the monthly VAT books for purchases and sales, all
 * against the shared test database that is reset before each test. Compra creates a header the way
 * the screens do: InsertarCabecera makes a draft row and returns its Id, then GrabarCabecera fills
 * that row. Values that no class writes (document names, VAT amounts, voucher types) are seeded by
 * SQL before the books are generated. Each book is built by Generar for a month, checked with
 * ExistePeriodo and read with GetPeriodo.
 */
using System;
using System.Data;
using System.Linq;
using Kiosco.Datos;
using Kiosco.Negocios;
using Xunit;

namespace Kiosco.Tests
{
    /// <summary>
    /// xUnit runs the classes of one collection one at a time, so this class and the other "bd"
    /// classes never use the database at once.
    /// </summary>
    [Collection("bd")]
    public class ProveedoresComprasTests
    {
        readonly D_Manager bd = new D_Manager();
        readonly D_Compras compras = new D_Compras();

        public ProveedoresComprasTests(BaseDatos baseDatos)
        {
            // Runs before each test because xUnit builds the class once per test.
            baseDatos.Reset();
        }

        /// <summary>A purchase header written as a screen does: draft, then filled.</summary>
        int Compra(int numero, DateTime fecha, int proveedor, double total)
        {
            // The draft row carries Numero -1 and EnProceso 1 until GrabarCabecera fills it by Id.
            int id = compras.InsertarCabecera();
            compras.GrabarCabecera(new E_Compra { Id = id, Numero = numero, FechaComprobante = fecha, ProveedorId = proveedor, Total = total, Descripcion = "Mercaderia" });
            return id;
        }

        [Fact]
        public void ProveedoresSeAgreganLeenCambianYBorran()
        {
            var proveedores = new N_Proveedores();
            // setProveedorId gives 0 with no suppliers, 2 after two are added, and 1 after Id 2 is
            // deleted.
            Assert.Equal(0, proveedores.setProveedorId());
            proveedores.Add(new E_Proveedor { Nombre = "Distribuidora Sur", Cuit = "30-1", Domicilio = "Mitre 5", CondicionIva = 1 });
            proveedores.Add(new E_Proveedor { Nombre = "Mayorista Norte", Cuit = "30-2" });
            Assert.Equal(new[] { "Distribuidora Sur", "Mayorista Norte" }, proveedores.GetAll().Select(p => p.Nombre));
            Assert.Equal("Mitre 5", proveedores.GetAll()[0].Domicilio);
            Assert.Equal(2, proveedores.setProveedorId());

            var primero = Assert.Single(proveedores.GetFirst());
            // CondicionIva reads back as int 1, matching the boxed value expected here.
            Assert.Equal(new object[] { "30-1", "Mitre 5", 1 }, new object[] { primero.Cuit, primero.Domicilio, primero.CondicionIva });
            primero.Nombre = "Distribuidora del Sur";
            primero.Domicilio = "Mitre 50";
            proveedores.Update(primero);
            var leido = Assert.Single(proveedores.GetOne(primero.Id));
            Assert.Equal(new object[] { "Distribuidora del Sur", "Mitre 50" }, new object[] { leido.Nombre, leido.Domicilio });
            // Id 2 is Mayorista Norte, the second supplier added.
            proveedores.Delete(2);
            Assert.Single(proveedores.GetAll());
            Assert.Equal(1, proveedores.setProveedorId());
        }

        [Fact]
        public void CompraConSusRenglones()
        {
            // GetMax below returns this 41 from Empresa, not the purchase's Numero 15.
            bd.SQLExecuteLite("insert into Empresa (id, comprasnumeracion) values (1, 41)");
            int compra = Compra(15, new DateTime(2026, 12, 5), 3, 1210);
            int borrador = compras.InsertarCabecera();
            // SQLite integers come back as long, so the expected values are -1L and 1L.
            Assert.Equal(new object[] { -1L, 1L }, bd.GetDTLite("select Numero, EnProceso from Compras where Id=" + borrador).Rows[0].ItemArray);
            Assert.Equal(new object[] { 15L, 1210.0, 3L, "Mercaderia" }, bd.GetDTLite("select Numero, Total, ProveedorId, Descripcion from Compras where Id=" + compra).Rows[0].ItemArray);
            Assert.Equal(41m, Assert.Single(compras.GetMax()).Numero);

            // EliminarCabecera takes no Id. The header count drops from two to one.
            compras.EliminarCabecera();
            Assert.Equal(1L, BaseDatos.Valor("select count(*) from Compras"));

            var renglones = new N_ComprasRenglones();
            var lineas = new E_ComprasRenglones
            {
                new E_ComprasRenglon { CompraId = compra, ArticuloId = 8, Cantidad = 12, Precio = 100, Costo = 80, Iva = 21 },
                new E_ComprasRenglon { CompraId = compra, ArticuloId = 9, Cantidad = 1, Precio = 10 }
            };
            foreach (E_ComprasRenglon linea in lineas)
                renglones.InsertarDetalle(linea);
            Assert.Equal(new object[] { 8L, 12.0, 100.0, 80.0 }, bd.GetDTLite("select ArticuloId, Cantidad, Precio, Costo from ComprasRenglones order by Id").Rows[0].ItemArray);
            // Each inserted line also writes a stock movement. For article 8 that is OperacionId
            // 100, quantity 12 and UsuarioId 0.
            Assert.Equal(new object[] { 8L, 100L, 12.0, 0L }, bd.GetDTLite("select ArticuloId, OperacionId, Cantidad, UsuarioId from ArticulosMovimientos order by Id").Rows[0].ItemArray);
            // Only CompraId is set, and all lines of that purchase are removed.
            renglones.EliminarDetalle(new E_ComprasRenglon { CompraId = compra });
            Assert.Equal(0L, BaseDatos.Valor("select count(*) from ComprasRenglones"));
            // Both movements remain after the lines are deleted.
            Assert.Equal(2L, BaseDatos.Valor("select count(*) from ArticulosMovimientos"));

            compras.EliminarCompra(new E_Compra { Id = compra });
            int gasto = Compra(16, DateTime.Today, 3, 50);
            // DeleteGastos removes this header as EliminarCompra removed the other, leaving no
            // purchases.
            compras.DeleteGastos(new E_Compra { Id = gasto });
            Assert.Equal(0L, BaseDatos.Valor("select count(*) from Compras"));
        }

        [Fact]
        public void RetencionesSeAgreganLeenCambianYBorran()
        {
            var retenciones = new D_Retenciones();
            retenciones.Add(new E_Retencion { RetencionTipoId = 1, Comprobante = 10, ComprobanteID = 4, Fecha = new DateTime(2026, 12, 1), BaseImponible = 1000.5, Monto = 35.5, Localidad = "Rosario" });
            retenciones.Add(new E_Retencion { RetencionTipoId = 2, Comprobante = 11, Fecha = new DateTime(2026, 12, 2), BaseImponible = 400, Monto = 12 });
            Assert.Equal(new[] { 35.5, 12.0 }, retenciones.GetAll().Select(r => r.Monto));
            Assert.Equal(new[] { 1000.5, 400.0 }, retenciones.GetAll().Select(r => r.BaseImponible));
            // The second retention sets no ComprobanteID, so it reads as 0.
            Assert.Equal(new[] { 4L, 0L }, retenciones.GetAll().Select(r => r.ComprobanteID));
            var primera = Assert.Single(retenciones.GetFirst());
            Assert.Equal(new object[] { 1, 10L, 4L, new DateTime(2026, 12, 1), "Rosario" }, new object[] { primera.RetencionTipoId, primera.Comprobante, primera.ComprobanteID, primera.Fecha, primera.Localidad });

            primera.Monto = 40;
            primera.BaseImponible = 1200.25;
            primera.Localidad = "Parana";
            retenciones.Update(primera);
            var leida = Assert.Single(retenciones.GetOne(primera.Id));
            Assert.Equal(new object[] { 40.0, "Parana", 1200.25 }, new object[] { leida.Monto, leida.Localidad, leida.BaseImponible });
            // GetAll also shows the updated base amount.
            Assert.Equal(1200.25, retenciones.GetAll()[0].BaseImponible);
            retenciones.Delete((int)primera.Id);
            Assert.Empty(retenciones.GetOne(primera.Id));
            Assert.Single(retenciones.GetAll());
        }

        [Fact]
        public void LibroIvaCompras()
        {
            var proveedores = new N_Proveedores();
            proveedores.Add(new E_Proveedor { Nombre = "Sur", Cuit = "30-1" });
            // These suppliers get Ids 1 and 2, matching the ProveedorId values passed to Compra.
            proveedores.Add(new E_Proveedor { Nombre = "Norte", Cuit = "30-2" });
            // Document names and the purchases' type and amounts: nothing in the build writes them.
            bd.SQLExecuteLite("insert into ComprobantesDocumentos values (1, 'Factura A', 'FA'), (3, 'Remito', 'R')");
            // Two purchases share number 101 from different suppliers. Number 3 is also in
            // December, while number 4 is dated in November.
            Compra(101, new DateTime(2026, 12, 5), 1, 121);
            Compra(101, new DateTime(2026, 12, 5), 2, 242);
            Compra(3, new DateTime(2026, 12, 10), 1, 50);
            Compra(4, new DateTime(2026, 11, 30), 1, 10);
            // All purchases become Factura A with a 21% split, for example 121 → net 100 and VAT
            // 21. Number 3 then becomes a Remito.
            bd.SQLExecuteLite("update Compras set ComprobanteTipo=1, MontoGravado=Total/1.21, MontoIvaInscripto=Total-Total/1.21; update Compras set ComprobanteTipo=3 where Numero=3");
            var libro = new ComprasIva();
            var diciembre = new DateTime(2026, 12, 15);

            Assert.False(libro.ExistePeriodo(diciembre));
            libro.Generar(diciembre);
            // Generating the same month twice still gives two rows, so regenerating adds no
            // duplicates.
            libro.Generar(diciembre);
            Assert.True(libro.ExistePeriodo(diciembre));
            Assert.False(libro.ExistePeriodo(new DateTime(2026, 11, 15)));
            var mes = libro.GetPeriodo(diciembre, true, 0);
            // Only the two 101 invoices appear. The Remito, number 3, is left out of the book.
            Assert.Equal(new[] { "101", "101" }, BaseDatos.Columna(mes, "num_cpbte"));
            Assert.Equal(new[] { "30-1", "30-2" }, BaseDatos.Columna(mes, "cuit"));
            Assert.Equal(new object[] { "Factura A", 100.0, 121.0 }, new[] { mes.Rows[0]["cpbte"], Math.Round((double)mes.Rows[0]["neto"], 2), mes.Rows[0]["total"] });

            libro.Generar(new DateTime(2026, 11, 1));
            // With false, the book also lists November's purchase 4 once November is generated,
            // placed ahead of the December rows.
            Assert.Equal(new[] { "4", "101", "101" }, BaseDatos.Columna(libro.GetPeriodo(diciembre, false, 0), "num_cpbte"));
        }

        [Fact]
        public void LibroIvaVentas()
        {
            // The customer gets Id 1, which the SQL below assigns to every order.
            var clientes = new N_CLientes();
            clientes.Add(new E_Cliente { Nombre = "Pepe", Cuit = "20-7" });
            // Document names and the orders' customer, type and amounts: nothing in the build writes them.
            bd.SQLExecuteLite("insert into ComprobantesDocumentos values (1, 'Factura A', 'FA'), (2, 'Factura B', 'FB'), (3, 'Remito', 'R')");
            var pedidos = new D_VentasPedidos();
            foreach (var numero in new[] { 10, 10, 12 })
                pedidos.GrabarCabecera(new E_VentaPedido { Id = pedidos.InsertarCabecera(), Numero = numero, Total = 121 * numero });
            // ComprobanteTipo = Id makes the orders Factura A, Factura B and Remito. Formulario
            // becomes 11, 12 and 13.
            bd.SQLExecuteLite("update VentasPedidos set ClienteId=1, ComprobanteTipo=Id, Formulario=Id+10, MontoGravado=Total/1.21, MontoIvaInscripto=Total-Total/1.21");
            var libro = new VentasIva();
            // The period is the current month, and no order is given a date here.
            var mes = DateTime.Today;

            Assert.False(libro.ExistePeriodo(mes));
            libro.Generar(mes);
            Assert.True(libro.ExistePeriodo(mes));
            Assert.False(libro.ExistePeriodo(mes.AddMonths(-1)));
            var libroMes = libro.GetPeriodo(mes, true, 0);
            // Order 3, the Remito, is left out of the book.
            Assert.Equal(new[] { "10", "10" }, BaseDatos.Columna(libroMes, "num_cpbte"));
            // Sorted before comparing because the row order is not fixed.
            Assert.Equal(new[] { "Factura A", "Factura B" }, BaseDatos.Columna(libroMes, "cpbte").OrderBy(t => t));
            Assert.Equal(new[] { "11", "12" }, BaseDatos.Columna(libroMes, "tipo").OrderBy(t => t));
            // Both remaining orders total 1210, so Rows[1] gives these values in either order. VAT
            // = 1210 − 1210/1.21 = 210.
            Assert.Equal(new object[] { 1L, "20-7", 210.0, 1210.0 }, new[] { libroMes.Rows[1]["clienteid"], libroMes.Rows[1]["cuit"], Math.Round((double)libroMes.Rows[1]["iva"], 2), libroMes.Rows[1]["total"] });
        }
    }
}
