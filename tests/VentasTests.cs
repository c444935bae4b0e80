/*
 * Integration tests for the data and business classes of the Kiosco project, run against a
 * database that is reset before each test. Each test seeds the rows its classes need with raw SQL
 * through D_Manager. It then calls the class under test and checks the stored rows with direct
 * queries through BaseDatos.Valor or GetDTLite. Sales and orders follow a fixed order:
 * InsertarCabecera creates a placeholder header (Numero -1, EnProceso 1), lines are added against
 * its id, and GrabarCabecera fills in the header. Deleting a sale or an order also touches stock
 * and the client account entries that share its id.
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
    /// Every test class in this collection shares the database. The constructor receives the
    /// BaseDatos instance as a fixture.
    /// </summary>
    [Collection("bd")]
    public class VentasTests
    {
        /// <summary>
        /// This instance runs raw SQL for seeding and reading. It is never the class under test,
        /// except in the connection test.
        /// </summary>
        readonly D_Manager bd = new D_Manager();

        public VentasTests(BaseDatos baseDatos)
        {
            // xUnit builds a new instance for each test, so every test starts from an empty, reset
            // database. The tests rely on the first row of each table getting id 1.
            baseDatos.Reset();
        }

        int Stock()
        {
            // Reads the stock of article 1. Each stock test adds exactly one article, so after the
            // reset that article has id 1.
            return new D_Articulos().GetOne(1, 0)[0].Stock;
        }

        [Fact]
        public void VentaConSusRenglones()
        {
            // Nothing in the build writes the numbering of Empresa.
            bd.SQLExecuteLite("insert into Empresa (id, ventasnumeracion) values (1, 120)");
            new N_Articulos().Add(new E_Articulo { Nombre = "Yerba", Activo = 1, Stock = 10 });
            var ventas = new D_Ventas();
            var renglones = new D_VentasRenglones();
            int venta = ventas.InsertarCabecera();
            // SQLite hands integers back as Int64, so the expected values are long. This row is
            // the placeholder: number -1 and still in process.
            Assert.Equal(new object[] { -1L, 1L }, bd.GetDTLite("select Numero, EnProceso from Ventas where Id=" + venta).Rows[0].ItemArray);
            foreach (E_VentasRenglon linea in new E_VentasRenglones { new E_VentasRenglon { VentaId = venta, ArticuloId = 1, Cantidad = 3, Precio = 100 } })
                renglones.InsertarDetalle(linea);
            ventas.GrabarCabecera(new E_Venta { Id = venta, Numero = 121, Total = 300, EnProceso = false, UsuarioId = 2 });
            // Saving the header stores the given number, clears EnProceso and records the total
            // (read back as a double) and the user.
            Assert.Equal(new object[] { 121L, 0L, 300.0, 2L }, bd.GetDTLite("select Numero, EnProceso, Total, UsuarioId from Ventas where Id=" + venta).Rows[0].ItemArray);
            // GetMax yields the 120 seeded in Empresa, not the 121 just saved on the header.
            Assert.Equal(120m, Assert.Single(ventas.GetMax()).Numero);
            new D_Articulos().ActualizarStock(venta, "-", "V", false, 0);
            // The "-" movement for a sale subtracts the line's quantity from the stock: 10 - 3 =
            // 7.
            Assert.Equal(7, Stock());

            ventas.InsertarCabecera();
            ventas.EliminarCabecera();
            // EliminarCabecera removes the second, unsaved placeholder and keeps the saved sale.
            Assert.Equal(1L, BaseDatos.Valor("select count(*) from Ventas"));

            // A payment registered under the sale's id blocks the delete.
            new N_CuentaCorrienteClientes().Registrar2(4, DateTime.Today, DateTime.Today, 20, venta, 0, 300, 0);
            // A type 20 entry under the sale's id makes Delete return this message, and the sale
            // stays.
            Assert.Equal("Anule primero el Cobro!", ventas.Delete(new E_Venta { Id = venta }));
            // Voiding that payment is what lets the next Delete go through.
            new D_ClientesCtaCte().AnularCobro(venta, true);
            // The sale's own debt (its type, 1, seeded: nothing in the build writes it) is voided;
            // a document of type 3 with the same id keeps its entry.
            bd.SQLExecuteLite("update Ventas set ComprobanteTipo=1 where Id=" + venta);
            new N_CuentaCorrienteClientes().Registrar2(4, DateTime.Today, DateTime.Today, 1, venta, 300, 0, 300);
            new N_CuentaCorrienteClientes().Registrar2(4, DateTime.Today, DateTime.Today, 3, venta, 50, 0, 50);
            // An empty string means the delete succeeded.
            Assert.Equal("", ventas.Delete(new E_Venta { Id = venta }));
            // Within the sale's id, only the entry of type 1 gets Borrado = 1. The type 3 entry
            // stays at 0.
            Assert.Equal("1 0", BaseDatos.Valor("select group_concat(Borrado, ' ') from CuentaCorrienteClientes where CompDocTipo in (1, 3)"));
            // Deleting the sale puts the 3 units back: 7 + 3 = 10.
            Assert.Equal(10, Stock());
            Assert.Equal(0L, BaseDatos.Valor("select count(*) from Ventas"));
            Assert.Equal(0L, BaseDatos.Valor("select count(*) from VentasRenglones"));

            renglones.InsertarDetalle(new E_VentasRenglon { VentaId = 9, ArticuloId = 1, Cantidad = 1 });
            renglones.EliminarDetalle(9);
            // EliminarDetalle removes lines by sale id even when no header with id 9 exists.
            Assert.Equal(0L, BaseDatos.Valor("select count(*) from VentasRenglones"));
        }

        [Fact]
        public void PedidoConSusRenglonesJuntoAUnaVentaDelMismoId()
        {
            // Nothing in the build writes the numbering of Empresa.
            bd.SQLExecuteLite("insert into Empresa (id, ventaspedidosnumeracion) values (1, 300)");
            new N_Articulos().Add(new E_Articulo { Nombre = "Yerba", Activo = 1, Stock = 10 });
            int venta = new D_Ventas().InsertarCabecera();
            new D_VentasRenglones().InsertarDetalle(new E_VentasRenglon { VentaId = venta, ArticuloId = 1, Cantidad = 3, Precio = 100 });
            new D_Articulos().ActualizarStock(venta, "-", "V", false, 0);

            var pedidos = new D_VentasPedidos();
            var renglones = new D_VentasPedidosRenglones();
            int pedido = pedidos.InsertarCabecera();
            // Orders live in their own table. After the reset, the first order gets id 1, the same
            // id as the sale.
            Assert.Equal(venta, pedido);
            Assert.Equal(new object[] { -1L, 1L }, bd.GetDTLite("select Numero, EnProceso from VentasPedidos where Id=" + pedido).Rows[0].ItemArray);
            // Each further placeholder takes the next id.
            Assert.Equal(pedido + 1, pedidos.InsertarCabecera());
            renglones.InsertarDetalle(new E_VentasRenglon { VentaId = pedido, ArticuloId = 1, Cantidad = 2, Precio = 50 });
            // Order lines reuse E_VentasRenglon, and the order's id is stored in their VentaId
            // column.
            Assert.Equal(new object[] { 1L, 2.0 }, bd.GetDTLite("select VentaId, Cantidad from VentasPedidosRenglones").Rows[0].ItemArray);
            pedidos.GrabarCabecera(new E_VentaPedido { Id = pedido, Numero = 301, Total = 100, ClienteId = 7, UsuarioId = 2, Cae = "123" });
            // ClienteId is stored in the PagadorId column.
            Assert.Equal(new object[] { 301L, 100.0, 7L, 2L, "123" }, bd.GetDTLite("select Numero, Total, PagadorId, UsuarioId, Cae from VentasPedidos where Id=" + pedido).Rows[0].ItemArray);
            // As with sales, GetMax reports the seeded numbering of 300 rather than the saved 301.
            Assert.Equal(300m, Assert.Single(pedidos.GetMax()).Numero);

            pedidos.EliminarCabecera();
            // Only the unsaved placeholder with id pedido + 1 is removed.
            Assert.Equal(1L, BaseDatos.Valor("select count(*) from VentasPedidos"));
            // The order's own debt (its type, 2, seeded: nothing in the build writes it) is voided;
            // the sale's (type 1) with the same id is not.
            bd.SQLExecuteLite("update VentasPedidos set ComprobanteTipo=2 where Id=" + pedido);
            new N_CuentaCorrienteClientes().Registrar2(7, DateTime.Today, DateTime.Today, 2, pedido, 100, 0, 100);
            new N_CuentaCorrienteClientes().Registrar2(7, DateTime.Today, DateTime.Today, 1, venta, 300, 0, 300);
            Assert.Equal("", pedidos.Delete(new E_VentaPedido { Id = pedido }));
            // Ordered by CompDocTipo: the sale's type 1 entry stays 0, and the order's type 2
            // entry becomes 1.
            Assert.Equal("0 1", BaseDatos.Valor("select group_concat(Borrado, ' ') from (select Borrado from CuentaCorrienteClientes order by CompDocTipo)"));
            Assert.Equal(0L, BaseDatos.Valor("select count(*) from VentasPedidos"));
            Assert.Equal(0L, BaseDatos.Valor("select count(*) from VentasPedidosRenglones"));
            // The sale with the same id keeps its line and its stock.
            Assert.Equal(3.0, BaseDatos.Valor("select Cantidad from VentasRenglones where VentaId=" + venta));
            // Deleting the order does not change stock. It stays at the 7 left by the sale.
            Assert.Equal(7, Stock());
        }

        [Fact]
        public void EmpresaSeAgregaCambiaValidaYSeReinicia()
        {
            var empresas = new D_Empresas();
            empresas.Add(new E_Empresa { Fantasia = "Kiosco Centro", Cuit = "30-9", RazonSocial = "Centro SRL", FechaAlta = new DateTime(2020, 3, 1), CondicionIva = 1, TipoMenu = 2 });
            var empresa = empresas.GetFirst()[0];
            empresas.Add(new E_Empresa { Fantasia = "Sucursal", FechaAlta = new DateTime(2020, 3, 1) });
            // GetFirst returns the first company added, with its name, Cuit, start date and
            // TipoMenu kept as given.
            Assert.Equal(new object[] { "Kiosco Centro", "30-9", new DateTime(2020, 3, 1), 2 }, new object[] { empresa.Fantasia, empresa.Cuit, empresa.FechaAlta, empresa.TipoMenu });

            empresa.Fantasia = "Kiosco Norte";
            empresa.Pass = "clave";
            empresa.FA = 15;
            empresa.Dto1 = 12.5;
            empresa.Dto2 = 7.25;
            empresas.Update(empresa);
            var leida = Assert.Single(empresas.GetOne(1));
            // After Update, the fields read back through GetOne(1). FA comes back as a long, Dto2
            // as a double.
            Assert.Equal(new object[] { "Kiosco Norte", "clave", 15L, 7.25 }, new object[] { leida.Fantasia, leida.Pass, leida.FA, leida.Dto2 });
            // Dto1 is checked through GetFirst, which returns the same updated row.
            Assert.Equal(12.5, empresas.GetFirst()[0].Dto1);
            // Updating company 1 leaves company 2 unchanged.
            Assert.Equal("Sucursal", Assert.Single(empresas.GetOne(2)).Fantasia);

            // The clients of the service live in Cliente, which nothing in the build writes.
            bd.SQLExecuteLite("insert into Cliente (RazonSocial, CodigoParticular, Cuit) values ('Centro SRL', '30-9', 'clave'), ('Otra', '30-9', 'otra')");
            // With these Cliente rows, Validar returns 1 when the company's Cuit matches
            // CodigoParticular and its Pass matches the Cliente column named Cuit.
            Assert.Equal(1, empresas.Validar(leida));
            // The same Cuit with a Pass that matches no row gives 0.
            Assert.Equal(0, empresas.Validar(new E_Empresa { Cuit = "30-9", Pass = "mal" }));

            // A second database without the Empresa table: the failed update reaches the caller.
            System.IO.File.Move(BaseDatos.Segunda, BaseDatos.Segunda + ".bak");
            try
            {
                // The exception is not caught inside Update. It reaches the caller.
                Assert.Throws<System.Data.SQLite.SQLiteException>(() => empresas.Update(leida));
            }
            finally
            {
                // The failed call can leave a new empty file at that path. It is deleted first
                // because File.Move throws if the destination already exists.
                System.IO.File.Delete(BaseDatos.Segunda);
                // Restoring the file in finally keeps later tests working even if the assertion
                // fails.
                System.IO.File.Move(BaseDatos.Segunda + ".bak", BaseDatos.Segunda);
            }

            empresas.Delete(1);
            // After id 1 is deleted, GetFirst returns nothing, even though the second company is
            // still stored.
            Assert.Empty(empresas.GetFirst());
            empresas.Add(new E_Empresa { Fantasia = "Kiosco Sur", FechaAlta = new DateTime(2021, 5, 1), TipoMenu = 1 });
            // After another Add, GetFirst again returns exactly one row, the new company.
            Assert.Equal("Kiosco Sur", Assert.Single(empresas.GetFirst()).Fantasia);
        }

        [Fact]
        public void UsuariosVerificanAccesoYSeMantienen()
        {
            var usuarios = new D_Usuarios();
            usuarios.Add(new E_Usuario { Nombre = "Ana Perez", Usuario = "ana", Contraseña = "secreta" });
            usuarios.Add(new E_Usuario { Nombre = "Beto", Usuario = "beto", Contraseña = "b" });
            // VerificarAcceso returns the matching user's id, here 2 for the second user added.
            Assert.Equal(2, usuarios.VerificarAcceso("beto", "b"));
            // A password that belongs to a different user gives 0.
            Assert.Equal(0, usuarios.VerificarAcceso("beto", "secreta"));
            // GetAll lists the users in insertion order.
            Assert.Equal(new[] { "ana", "beto" }, usuarios.GetAll().Select(u => u.Usuario));

            var ana = Assert.Single(usuarios.GetFirst());
            ana.Contraseña = "nueva";
            usuarios.Update(ana);
            Assert.Equal("nueva", Assert.Single(usuarios.GetOne(1)).Contraseña);
            // Access now checks against the updated password.
            Assert.Equal(1, usuarios.VerificarAcceso("ana", "nueva"));
            usuarios.Delete(1);
            // A deleted user gets 0 again.
            Assert.Equal(0, usuarios.VerificarAcceso("ana", "nueva"));
            Assert.Single(usuarios.GetAll());
        }

        [Fact]
        public void PersonalSeAgregaLeeCambiaYBorra()
        {
            var personal = new N_Personal();
            // setPersonalId gives 0 on an empty table.
            Assert.Equal(0, personal.setPersonalId());
            personal.Add(new E_Personal { Nombre = "Carla", Cuit = "27-1", Domicilio = "Belgrano 3", Matricula = "M-1", EspecialidadId = 4, TipoEmpleadoId = 2, Activo = true });
            var carla = Assert.Single(personal.GetFirst());
            // The address, registration, the two ids and Activo all round-trip through Add and
            // GetFirst.
            Assert.Equal(new object[] { "Belgrano 3", "M-1", 4, 2, true }, new object[] { carla.Domicilio, carla.Matricula, carla.EspecialidadId, carla.TipoEmpleadoId, carla.Activo });
            // After one row is added, setPersonalId gives 1.
            Assert.Equal(1, personal.setPersonalId());

            carla.Domicilio = "Belgrano 30";
            carla.Activo = false;
            personal.Update(carla);
            var leida = Assert.Single(personal.GetOne(carla.Id));
            // Update stores both the changed address and Activo set to false.
            Assert.Equal(new object[] { "Belgrano 30", false }, new object[] { leida.Domicilio, leida.Activo });
            personal.Delete((int)carla.Id);
            Assert.Empty(personal.GetFirst());
        }

        [Fact]
        public void EspecialidadesSeAgreganLeenCambianYBorran()
        {
            var especialidades = new N_Especialidades();
            especialidades.Add(new E_Especialidad { Nombre = "Cajero" });
            especialidades.Add(new E_Especialidad { Nombre = "Repositor" });
            // GetAll returns the specialties in insertion order.
            Assert.Equal(new[] { "Cajero", "Repositor" }, especialidades.GetAll().Select(e => e.Nombre));
            var cajero = Assert.Single(especialidades.GetFirst());
            cajero.Nombre = "Cajera";
            especialidades.Update(cajero);
            Assert.Equal("Cajera", Assert.Single(especialidades.GetOne(cajero.Id)).Nombre);
            especialidades.Delete((int)cajero.Id);
            // Deleting the first specialty leaves only the second.
            Assert.Equal("Repositor", Assert.Single(especialidades.GetAll()).Nombre);
        }

        [Fact]
        public void RubrosYTiposDeIva()
        {
            var rubros = new D_Rubros();
            rubros.Add(new E_Rubro { Nombre = "Bebidas" });
            rubros.Add(new E_Rubro { Nombre = "Golosinas" });
            Assert.Equal(new[] { "Bebidas", "Golosinas" }, rubros.GetAll().Select(r => r.Nombre));
            var bebidas = Assert.Single(rubros.GetFirst());
            bebidas.Nombre = "Bebidas sin alcohol";
            rubros.Update(bebidas);
            Assert.Equal("Bebidas sin alcohol", Assert.Single(rubros.GetOne(bebidas.Id)).Nombre);
            rubros.Delete((int)bebidas.Id);
            Assert.Equal("Golosinas", Assert.Single(rubros.GetAll()).Nombre);

            var tipos = new D_TiposIvas();
            // For VAT types, Nombre holds the numeric rate.
            tipos.Add(new E_TipoIva { Nombre = 21 });
            var general = Assert.Single(tipos.GetFirst());
            general.Nombre = 10.5;
            tipos.Update(general);
            // The rate changes from 21 to 10.5 and reads back as 10.5.
            Assert.Equal(10.5, Assert.Single(tipos.GetOne(general.Id)).Nombre);
            tipos.Delete((int)general.Id);
            Assert.Empty(tipos.GetFirst());
        }

        [Fact]
        public void ElManejadorCierraSusConexiones()
        {
            // ConexionesQueDeja reports how many connections the action leaves open; 0 means every
            // call closed its own.
            Assert.Equal(0, BaseDatos.ConexionesQueDeja(() => Assert.True(bd.SQLExecuteLite("insert into Cajas (Nombre) values ('Central')"))));
            Assert.Equal(0, BaseDatos.ConexionesQueDeja(() => Assert.True(bd.SQLExecuteLite2("insert into Marcas (Nombre) values ('Arcor')"))));
            // The int variants return the number of rows affected, here the one seeded row.
            Assert.Equal(0, BaseDatos.ConexionesQueDeja(() => Assert.Equal(1, bd.SQLLiteExecutetoInt("update Cajas set Nombre='Caja'"))));
            Assert.Equal(0, BaseDatos.ConexionesQueDeja(() => Assert.Equal(1, bd.SQLLiteExecutetoInt2("update Marcas set Nombre='Quilmes'"))));
            // Reading through GetDTLite must also close its connection.
            Assert.Equal(0, BaseDatos.ConexionesQueDeja(() => Assert.Equal("Caja", bd.GetDTLite("select Nombre from Cajas").Rows[0][0])));
        }

        [Fact]
        public void TablasDeEjemplo()
        {
            new D_Manager().CrearBBDDSiNoExiste();
            // A second call on an existing database must not fail.
            new D_Manager().CrearBBDDSiNoExiste();
            // One call can run several statements separated by a semicolon.
            Assert.True(bd.SQLExecuteLite("insert into ciudad values ('MP', 'Mar del Plata'); insert into persona values ('1', 'Ana', 'MP')"));
            // The example tables join a person to a city through codigoCiudad.
            Assert.Equal("Ana Mar del Plata", BaseDatos.Valor("select p.nombre || ' ' || c.nombre from persona p join ciudad c on c.codigo = p.codigoCiudad"));
        }
    }
}
