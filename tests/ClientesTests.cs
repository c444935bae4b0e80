using System;
using System.Data;
using System.Linq;
using Kiosco.Datos;
using Kiosco.Negocios;
using Xunit;

namespace Kiosco.Tests
{
    [Collection("bd")]
    public class ClientesTests
    {
        readonly N_CuentaCorrienteClientes cuenta = new N_CuentaCorrienteClientes();
        readonly N_Cobros cobros = new N_Cobros();
        readonly D_Manager bd = new D_Manager();

        public ClientesTests(BaseDatos baseDatos)
        {
            baseDatos.Reset();
        }

        static object[] Fila(DataTable tabla, int fila, params string[] columnas)
        {
            return columnas.Select(c => tabla.Rows[fila][c]).ToArray();
        }

        /// <summary>An open session (1) and two invoices of customer 7: 100 (document 100) and 50 (document 101).</summary>
        void DosFacturas()
        {
            new N_CajaMovimientos().Abrecaja(1, 1);
            cuenta.Registrar(7, DateTime.Now, DateTime.Now, 1, 100, 100, 0, 100);
            cuenta.Registrar(7, DateTime.Now, DateTime.Now, 1, 101, 50, 0, 50);
        }

        /// <summary>Loads the debts, marks the given ones, and saves a payment of the given pesos leaving the remainder on dejar.</summary>
        void Pagar(double pesos, long[] marcar, string dejar)
        {
            cobros.CambioDeudasLP(0, 0, false, 7, false);
            foreach (long id in marcar)
                cobros.MarcarDesmarcarDeuda(id);
            cobros.TotalaPagar();
            var cobro = new E_Cobro { Pesos = pesos };
            cobros.CalcularSaldo(cobro);
            cobros.SetNew();
            cobros.Save(0, 1, "", "", dejar, DateTime.Today.AddDays(30), 7, "obs", cobro, DateTime.Today);
        }

        /// <summary>Loads customer 7's debts into the payment and returns their ids.</summary>
        long[] Deudas()
        {
            return cobros.CambioDeudasLP(0, 0, false, 7, false).Rows.Cast<DataRow>().Select(r => Convert.ToInt64(r["Id"])).ToArray();
        }

        double[] Saldos()
        {
            return bd.GetDTLite("select Saldo from CuentaCorrienteClientes where CompDocTipo=1 order by Id").Rows.Cast<DataRow>().Select(r => Convert.ToDouble(r[0])).ToArray();
        }

        [Fact]
        public void ClientesSeAgreganLeenCambianYBorran()
        {
            var clientes = new N_CLientes();
            clientes.Add(new E_Cliente { Nombre = "Almacen Don Pepe", Cuit = "20-1", Direccion = "San Martin 10", ListaPrecioId = 2, CondicionIva = 1, Vendedor = 4 });
            var cliente = Assert.Single(clientes.GetFirst());
            Assert.Equal(new object[] { "Almacen Don Pepe", "San Martin 10", 2, 1, 4 }, new object[] { cliente.Nombre, cliente.Direccion, cliente.ListaPrecioId, cliente.CondicionIva, cliente.Vendedor });
            Assert.Equal(4, clientes.GetOne(Convert.ToDecimal(cliente.Id))[0].Vendedor);

            cliente.Nombre = "Don Pepe";
            cliente.Cuit = "20-2";
            clientes.Update(cliente);
            var leido = Assert.Single(clientes.GetOne(Convert.ToDecimal(cliente.Id)));
            Assert.Equal(new object[] { "Don Pepe", "20-2" }, new object[] { leido.Nombre, leido.Cuit });
            clientes.Delete(Convert.ToInt32(cliente.Id));
            Assert.Empty(clientes.GetFirst());

            bd.SQLExecuteLite("insert into variables values (9); insert into clientes (Id, NombreComercial, RazonSocial, ListaPrecioId) values (9, 'Consumidor', 'Consumidor Final', 3)");
            Assert.Equal(9, clientes.SetConsumidoFinal());
            var venta = clientes.GetForVenta(9);
            Assert.Equal(new object[] { 9L, "Consumidor", 3L }, Fila(venta, 0, "Clienteid", "nombrecomercial", "listaprecioid"));
        }

        [Fact]
        public void CuentaCorrienteRegistraDeudasYResumen()
        {
            bd.SQLExecuteLite("insert into ComprobantesDocumentos values (1, 'Factura', 'FC'); insert into VentasPedidos (Id, Numero) values (100, 55); insert into Pacientes (Id) values (7)");
            cuenta.Registrar(7, DateTime.Now, DateTime.Now, 1, 100, 80, 0, 80);
            cuenta.Registrar(7, DateTime.Now, DateTime.Now, 1, 100, 100, 0, 100);
            cuenta.Registrar(7, DateTime.Now, DateTime.Now, 7, 300, 0, 30, -30);
            cuenta.Registrar2(7, DateTime.Now, DateTime.Now, 7, 301, 0, 40, 0);
            cuenta.Registrar(8, DateTime.Now, DateTime.Now, 1, 102, 10, 0, 10);

            var deudas = cuenta.GetDeudas(7);
            Assert.Equal(1, deudas.Rows.Count);
            Assert.Equal(new object[] { "FC", 55L, 100.0, 100.0 }, Fila(deudas, 0, "Comprobante", "Numero", "Saldo", "Importe"));

            var resumen = cuenta.GetCtaCte(7, "", "");
            Assert.Equal(2, resumen.Rows.Count);
            Assert.Equal(new object[] { 100.0, 100.0 }, Fila(resumen, 0, "DEBE", "SALDO"));
            Assert.Equal(new object[] { 40.0, 60.0 }, Fila(resumen, 1, "HABER", "SALDO"));
            Assert.Equal(DateTime.Today.ToString("dd-MM-yyyy"), resumen.Rows[0]["Fecha"]);

            // The data layer's own ledger writer updates the live entry of a document as well.
            var ledger = new D_ClientesCtaCte();
            ledger.Registrar(9, DateTime.Now, DateTime.Now, 1, 200, 70, 0, 70);
            new D_ClientesCtaCte().Registrar(9, DateTime.Now, DateTime.Now, 1, 200, 75, 0, 75);
            Assert.Equal(new object[] { 75.0, 75.0 }, bd.GetDTLite("select Debe, Saldo from CuentaCorrienteClientes where ClienteId=9").Rows.Cast<DataRow>().Single().ItemArray);
        }

        [Fact]
        public void CobroDeDosFacturas()
        {
            DosFacturas();
            long[] ids = Deudas();
            Assert.True(cobros.MarcarDesmarcarDeuda(ids[0]));
            Assert.True(cobros.MarcarDesmarcarDeuda(ids[1]));
            Assert.Equal(150, cobros.TotalaPagar());
            var cobro = new E_Cobro { Pesos = 150 };
            Assert.Equal(0, cobros.CalcularSaldo(cobro));
            cobros.SetNew();
            Assert.False(cobros.Save(0, 1, "", "", ids[0] + "|" + ids[1] + "|", DateTime.Today.AddDays(30), 7, "obs", cobro, DateTime.Today));

            long recibo = (long)BaseDatos.Valor("select Id from Cobros");
            Assert.Equal(recibo, BaseDatos.Valor("select Numero from Cobros"));
            Assert.Equal(new object[] { 20L, 101L, 150.0, 1L }, bd.GetDTLite("select ComprobanteTipo, DocumentoTipo, Importe, CajaRegistroId from CajaMovimientos where ComprobanteId=" + recibo).Rows[0].ItemArray);
            Assert.Equal(150, Convert.ToDouble(new N_Cajas().GetDisponibles(1, false).Rows[0]["Pesos"]));
            Assert.Equal(new[] { 0.0, 0.0 }, Saldos());
            Assert.Equal("100 50 -150", string.Join(" ", bd.GetDTLite("select Importe from CobrosCuentaCorriente order by Id").Rows.Cast<DataRow>().Select(r => r[0])));
            Assert.Equal(-150.0, BaseDatos.Valor("select Haber * -1 from CuentaCorrienteClientes where CompDocTipo=20 and CompDocId=" + recibo));
            Assert.Equal(101, new D_CajaMovimientos().GetComprobanteIdFromCobro((int)recibo));
            Assert.Empty(cuenta.GetDeudas(7).Rows);

            var recibos = cobros.GetRecibos(7, "01/01/1900", "2000-01-01");
            Assert.Equal(new object[] { recibo, 150.0, 150.0 }, Fila(recibos, 0, "Numero", "Pesos", "TotalRecibo"));
        }

        [Fact]
        public void CobroParcialDejaElSaldoEnLaDeudaMarcada()
        {
            DosFacturas();
            long[] ids = Deudas();
            Pagar(70, new[] { ids[0] }, ids[0] + "|");
            Assert.Equal(new[] { 30.0, 50.0 }, Saldos());
        }

        [Fact]
        public void ControlesAlGuardarUnCobro()
        {
            DosFacturas();
            long[] ids = Deudas();
            Assert.Equal("¡Debe dejar el Saldo en una deuda seleccionada!",
                Assert.Throws<ArgumentException>(() => Pagar(70, new[] { ids[0] }, ids[1] + "|")).Message);
            Assert.StartsWith("¡El Saldo del Pago debe ser menor que el del Comprobante!",
                Assert.Throws<ArgumentException>(() => Pagar(10, ids, ids[1] + "|")).Message);
            Assert.Equal("¡Debe Cancelar la Deuda!",
                Assert.Throws<ArgumentException>(() => Pagar(0, new[] { ids[1] }, ids[1] + "|")).Message);

            // Marks changed after the balance was worked out: the payment on account no longer adds up.
            cobros.CambioDeudasLP(0, 0, false, 7, false);
            cobros.MarcarDesmarcarDeuda(ids[0]);
            cobros.TotalaPagar();
            var cobro = new E_Cobro { Pesos = 120 };
            Assert.Equal(-20, cobros.CalcularSaldo(cobro));
            cobros.MarcarDesmarcarDeuda(ids[1]);
            cobros.TotalaPagar();
            cobros.SetNew();
            Assert.Equal("¡Este Pago a Cuenta no es Valido!", Assert.Throws<ArgumentException>(() =>
                cobros.Save(0, 1, "", "", ids[0] + "|", DateTime.Today, 7, "obs", cobro, DateTime.Today)).Message);
            Assert.Equal(0L, BaseDatos.Valor("select count(*) from Cobros"));
        }

        [Fact]
        public void FinalizarConComprobantesIncluidos()
        {
            DosFacturas();
            cobros.AgregarComprobante(1, 100, 100);
            cobros.Finalizar(7, 1, 1, 100, 0, DateTime.Now, DateTime.Now);
            Assert.Equal(new[] { 0.0, 50.0 }, Saldos());
            Assert.Equal(100.0, BaseDatos.Valor("select Importe from CajaMovimientos where ComprobanteTipo=20"));
        }

        [Fact]
        public void ChequeRecibido()
        {
            cobros.AgregarChequeRecibido(20, 1, 250.5, DateTime.Today.AddDays(10), DateTime.Today, "Cobro", "000123", "Banco Nacion");
            Assert.Equal(new object[] { 20L, 1L, 250.5, "000123", "Banco Nacion" },
                bd.GetDTLite("select ComprobanteTipo, Comprobante, Importe, Nro, Entidad from ChequesRecibidos").Rows[0].ItemArray);
        }

        [Fact]
        public void AnularUnCobro()
        {
            DosFacturas();
            long[] ids = Deudas();
            Pagar(150, ids, ids[0] + "|" + ids[1] + "|");
            cobros.Anular(1, true, false, false, 7);
            Assert.NotEqual("01/01/1900", BaseDatos.Valor("select FechaBorrado from Cobros where Id=1"));
            Assert.Equal(new[] { 100.0, 50.0 }, Saldos());
            Assert.Equal(0L, BaseDatos.Valor("select count(*) from CajaMovimientos where Borrado=0"));
            Assert.Equal(0L, BaseDatos.Valor("select count(*) from CobrosCuentaCorriente where Borrado=0"));
            Assert.Equal(1L, BaseDatos.Valor("select Borrado from CuentaCorrienteClientes where CompDocTipo=20"));
            Assert.Empty(cobros.GetRecibos(7, "01/01/1900", "2000-01-01").Rows);
            Assert.Equal("Recibo involucrado en Cobro Posterior (o Anulado)", Assert.Throws<ArgumentException>(() => cobros.Anular(1, true, false, false, 7)).Message);

            // Undoing only the links keeps the receipt.
            Pagar(150, ids, ids[0] + "|" + ids[1] + "|");
            cobros.Anular(2, false, true, false, 7);
            Assert.Equal(new[] { 100.0, 50.0 }, Saldos());
            Assert.Equal(0L, BaseDatos.Valor("select count(*) from CobrosCuentaCorriente where Borrado=0"));
            Assert.Equal("01/01/1900", BaseDatos.Valor("select FechaBorrado from Cobros where Id=2"));

            // Moving the receipt to another customer leaves it there as a credit.
            Pagar(150, ids, ids[0] + "|" + ids[1] + "|");
            cobros.Anular(3, false, false, true, 8);
            Assert.Equal(new[] { 100.0, 50.0 }, Saldos());
            Assert.Equal(new object[] { 8L, -150.0 }, bd.GetDTLite("select ClienteId, Saldo from Cobros where Id=3").Rows[0].ItemArray);
            Assert.Equal(new object[] { 8L, -150.0 }, bd.GetDTLite("select ClienteId, Saldo from CuentaCorrienteClientes where CompDocTipo=20 and CompDocId=3").Rows[0].ItemArray);
        }
    }
}
