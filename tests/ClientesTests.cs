/*
 * Tests customers, the customer ledger in CuentaCorrienteClientes and payments against it.
 * N_Cobros keeps state between calls: CambioDeudasLP loads the debts, MarcarDesmarcarDeuda toggles
 * marks, TotalaPagar and CalcularSaldo work out the amounts, and SetNew and Save write the
 * receipt. Save posts a type 20 pesos (101) movement into the open session and brings the marked
 * debts down. Pagar wraps that order of calls. The shared cobros field carries its state across
 * the Pagar calls within one test, and Anular and Finalizar work on the same receipts and ledger.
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
    /// Shares the single BaseDatos fixture, and with it the database files, with the other test
    /// classes.
    /// </summary>
    [Collection("bd")]
    public class ClientesTests
    {
        readonly N_CuentaCorrienteClientes cuenta = new N_CuentaCorrienteClientes();
        readonly N_Cobros cobros = new N_Cobros();
        readonly D_Manager bd = new D_Manager();

        public ClientesTests(BaseDatos baseDatos)
        {
            // Starts each test from empty tables.
            baseDatos.Reset();
        }

        static object[] Fila(DataTable tabla, int fila, params string[] columnas)
        {
            // Picks the named columns of one row, in the order given.
            return columnas.Select(c => tabla.Rows[fila][c]).ToArray();
        }

        /// <summary>Adds a customer through N_CLientes and returns its id.</summary>
        static int Cliente(string nombre)
        {
            var clientes = new N_CLientes();
            clientes.Add(new E_Cliente { Nombre = nombre });
            // Takes the highest customer id as the new customer's, which holds because ids grow
            // with each insert.
            return Convert.ToInt32(BaseDatos.Valor("select max(Id) from Clientes"));
        }

        /// <summary>An open session (1), customer 1 and two invoices of theirs: 850 (document 1) and 1500,50 (document 2).</summary>
        void DosFacturas()
        {
            // Opens register 1 for user 1. This is session 1, which payments post their cash into.
            new N_CajaMovimientos().Abrecaja(1, 1);
            Cliente("Almacen Don Pepe");
            cuenta.Registrar(1, DateTime.Now, DateTime.Now, 1, 1, 850, 0, 850);
            // Customer 1 owes two type 1 documents. Debe and Saldo are both the full amount.
            cuenta.Registrar(1, DateTime.Now, DateTime.Now, 1, 2, 1500.50, 0, 1500.50);
        }

        /// <summary>Loads the debts, marks the given ones, and saves a payment of the given pesos leaving the remainder on dejar.</summary>
        void Pagar(double pesos, long[] marcar, string dejar)
        {
            // Debts must be loaded before they are marked, marks must be set before TotalaPagar,
            // and CalcularSaldo must run before Save. ControlesAlGuardarUnCobro shows Save
            // refusing once marks change after the balance was worked out.
            cobros.CambioDeudasLP(0, 0, false, 1, false);
            foreach (long id in marcar)
                cobros.MarcarDesmarcarDeuda(id);
            cobros.TotalaPagar();
            var cobro = new E_Cobro { Pesos = pesos };
            cobros.CalcularSaldo(cobro);
            cobros.SetNew();
            // dejar lists, each followed by "|", the debt ids that may take the unpaid remainder.
            // The due date is 30 days ahead.
            cobros.Save(0, 1, "", "", dejar, DateTime.Today.AddDays(30), 1, "obs", cobro, DateTime.Today);
        }

        /// <summary>Loads customer 1's debts into the payment and returns their ids.</summary>
        long[] Deudas()
        {
            // The ids come in ledger order, so ids[0] is the 850 invoice and ids[1] the 1500.50
            // one.
            return cobros.CambioDeudasLP(0, 0, false, 1, false).Rows.Cast<DataRow>().Select(r => Convert.ToInt64(r["Id"])).ToArray();
        }

        double[] Saldos()
        {
            // Only type 1 documents, in id order, so receipts do not appear.
            return bd.GetDTLite("select Saldo from CuentaCorrienteClientes where CompDocTipo=1 order by Id").Rows.Cast<DataRow>().Select(r => Convert.ToDouble(r[0])).ToArray();
        }

        [Fact]
        public void ClientesSeAgreganLeenCambianYBorran()
        {
            var clientes = new N_CLientes();
            clientes.Add(new E_Cliente { Nombre = "Almacen Don Pepe", Cuit = "20-1", Direccion = "San Martin 10", ListaPrecioId = 2, CondicionIva = 1, Vendedor = 4 });
            var cliente = Assert.Single(clientes.GetFirst());
            Assert.Equal(new object[] { "Almacen Don Pepe", "20-1", "San Martin 10", 2, 1, 4 }, new object[] { cliente.Nombre, cliente.Cuit, cliente.Direccion, cliente.ListaPrecioId, cliente.CondicionIva, cliente.Vendedor });
            // GetForVenta returns a DataTable, where SQLite gives the id and price list as longs.
            Assert.Equal(new object[] { 1L, "20-1", "San Martin 10", 2L }, Fila(clientes.GetForVenta(1), 0, "Clienteid", "Cuit", "Direccion", "listaprecioid"));

            cliente.Nombre = "Don Pepe";
            cliente.Cuit = "20-2";
            clientes.Update(cliente);
            // GetOne takes the id as a decimal.
            var leido = Assert.Single(clientes.GetOne(Convert.ToDecimal(cliente.Id)));
            Assert.Equal(new object[] { "Don Pepe", "20-2", 4 }, new object[] { leido.Nombre, leido.Cuit, leido.Vendedor });
            // The final consumer's id lives in Variables, which nothing in the build writes.
            bd.SQLExecuteLite("insert into variables values (1)");
            // Returns the id held in Variables.
            Assert.Equal(1, clientes.SetConsumidoFinal());
            clientes.Delete(Convert.ToInt32(cliente.Id));
            Assert.Empty(clientes.GetFirst());
            // After Delete, the customer is gone from both readers.
            Assert.Empty(clientes.GetForVenta(1).Rows);
        }

        [Fact]
        public void CuentaCorrienteRegistraDeudasYResumen()
        {
            // Document names live in ComprobantesDocumentos, which nothing in the build writes.
            bd.SQLExecuteLite("insert into ComprobantesDocumentos values (1, 'Factura', 'FC'), (20, 'Recibo', 'RC')");
            DosFacturas();
            var pedidos = new D_VentasPedidos();
            // The order's number 55 is what GetDeudas shows as the Numero of invoice document 1.
            pedidos.GrabarCabecera(new E_VentaPedido { Id = pedidos.InsertarCabecera(), Numero = 55, ClienteId = 1 });
            cuenta.Registrar(1, DateTime.Now, DateTime.Now, 1, 1, 800, 0, 800);
            // Registering document 1 again at 800 and then at 850 leaves a single entry for it at
            // 850, as the debts and the summary below show.
            cuenta.Registrar(1, DateTime.Now, DateTime.Now, 1, 1, 850, 0, 850);
            cuenta.Registrar(1, DateTime.Now, DateTime.Now, 7, 300, 0, 30, -30);
            // Of the two type 7 entries, only this one through Registrar2 appears in the summary,
            // as a HABER of 40 with an empty Comprobante.
            cuenta.Registrar2(1, DateTime.Now, DateTime.Now, 7, 301, 0, 40, 0);
            int otro = Cliente("Kiosco Sur");
            // The other customer's debt must not appear in customer 1's debts or summary.
            cuenta.Registrar(otro, DateTime.Now, DateTime.Now, 1, 3, 10, 0, 10);

            var deudas = cuenta.GetDeudas(1);
            // Only the two invoices are listed as debts, the first at its full 850.
            Assert.Equal(2, deudas.Rows.Count);
            Assert.Equal(new object[] { "FC", 55L, 850.0, 850.0 }, Fila(deudas, 0, "Comprobante", "Numero", "Saldo", "Importe"));

            long[] ids = Deudas();
            // Pays 500.25 against the 850 invoice and leaves the remainder on it.
            Pagar(500.25, new[] { ids[0] }, ids[0] + "|");
            var resumen = cuenta.GetCtaCte(1, "", "");
            // The summary writes dates as dd-MM-yyyy.
            string hoy = DateTime.Today.ToString("dd-MM-yyyy");
            Assert.Equal(new[] { hoy, hoy, hoy, hoy }, BaseDatos.Columna(resumen, "Fecha"));
            Assert.Equal(new[] { "FC", "FC", "", "RC" }, BaseDatos.Columna(resumen, "Comprobante"));
            Assert.Equal(new[] { "850", "1500,5", "0", "0" }, BaseDatos.Columna(resumen, "DEBE"));
            Assert.Equal(new[] { "0", "0", "40", "500,25" }, BaseDatos.Columna(resumen, "HABER"));
            // Running balance: 850, then 850 + 1500.5 = 2350.5, then 2350.5 - 40 = 2310.5, then
            // 2310.5 - 500.25 = 1810.25. Values come as es-AR text with a decimal comma.
            Assert.Equal(new[] { "850", "2350,5", "2310,5", "1810,25" }, BaseDatos.Columna(resumen, "SALDO"));
            // A date range keeps the running balance of the rows before it.
            string manana = DateTime.Today.AddDays(1).ToShortDateString();
            // From tomorrow nothing is listed, today to tomorrow lists all 4 rows, and up to
            // yesterday nothing is listed.
            Assert.Empty(cuenta.GetCtaCte(1, manana, "").Rows);
            Assert.Equal(4, cuenta.GetCtaCte(1, DateTime.Today.ToShortDateString(), manana).Rows.Count);
            Assert.Empty(cuenta.GetCtaCte(1, "", DateTime.Today.AddDays(-1).ToShortDateString()).Rows);

            // The data layer's own ledger writer updates the live entry of a document as well, and
            // the same writer then records a payment (type 20).
            var libro = new D_ClientesCtaCte();
            libro.Registrar(otro, DateTime.Now, DateTime.Now, 1, 200, 300.4, 0, 300.4);
            libro.Registrar(otro, DateTime.Now, DateTime.Now, 1, 200, 350.6, 0, 350.6);
            // A single row is left for document 200, carrying the later 350.6.
            Assert.Equal(new object[] { 350.6, 350.6 }, bd.GetDTLite("select Debe, Saldo from CuentaCorrienteClientes where CompDocId=200").Rows.Cast<DataRow>().Single().ItemArray);
            libro.Registrar(otro, DateTime.Now, DateTime.Now, 20, 201, 0, 100, -100);
            Assert.Equal(new object[] { 1L, 100.0 }, bd.GetDTLite("select count(*), max(Haber) from CuentaCorrienteClientes where CompDocTipo=20 and CompDocId=201").Rows[0].ItemArray);
        }

        [Fact]
        public void CobroDeDosFacturas()
        {
            DosFacturas();
            long[] ids = Deudas();
            // Marking a debt that was not marked returns true.
            Assert.True(cobros.MarcarDesmarcarDeuda(ids[0]));
            Assert.True(cobros.MarcarDesmarcarDeuda(ids[1]));
            // 850 + 1500.5 = 2350.5.
            Assert.Equal(2350.5, cobros.TotalaPagar());
            var cobro = new E_Cobro { Pesos = 2350.5 };
            // Paying exactly the total leaves a balance of 0.
            Assert.Equal(0, cobros.CalcularSaldo(cobro));
            cobros.SetNew();
            // Save returns false when the receipt is written.
            Assert.False(cobros.Save(0, 1, "", "", ids[0] + "|" + ids[1] + "|", DateTime.Today.AddDays(30), 1, "obs", cobro, DateTime.Today));

            long recibo = (long)BaseDatos.Valor("select Id from Cobros");
            // The receipt's number is the same as its id.
            Assert.Equal(recibo, BaseDatos.Valor("select Numero from Cobros"));
            // The receipt posts as voucher type 20 (E_Comprobantes.Cobro) with operation 101
            // (Efectivo) into session 1.
            Assert.Equal(new object[] { 20L, 101L, 2350.5, 1L }, bd.GetDTLite("select ComprobanteTipo, DocumentoTipo, Importe, CajaRegistroId from CajaMovimientos where ComprobanteId=" + recibo).Rows[0].ItemArray);
            Assert.Equal(2350.5, Convert.ToDouble(new N_Cajas().GetDisponibles(1, false).Rows[0]["Pesos"]));
            Assert.Equal(new[] { 0.0, 0.0 }, Saldos());
            // Each paid debt is linked with its amount, and the receipt with the negative total,
            // so the links sum to 0.
            Assert.Equal("850 1500,5 -2350,5", string.Join(" ", bd.GetDTLite("select Importe from CobrosCuentaCorriente order by Id").Rows.Cast<DataRow>().Select(r => r[0])));
            // The receipt's ledger entry holds the total as Haber.
            Assert.Equal(-2350.5, BaseDatos.Valor("select Haber * -1 from CuentaCorrienteClientes where CompDocTipo=20 and CompDocId=" + recibo));
            Assert.Equal(2, new D_CajaMovimientos().GetComprobanteIdFromCobro((int)recibo));
            // Both invoices are settled, so no debts are left.
            Assert.Empty(cuenta.GetDeudas(1).Rows);

            var recibos = cobros.GetRecibos(1, "01/01/1900", "2000-01-01");
            Assert.Equal(new object[] { recibo, 2350.5, 2350.5 }, Fila(recibos, 0, "Numero", "Pesos", "TotalRecibo"));
        }

        [Fact]
        public void CobroParcialDejaElSaldoEnLaDeudaMarcada()
        {
            DosFacturas();
            long[] ids = Deudas();
            Pagar(500.25, new[] { ids[0] }, ids[0] + "|");
            // The 850 invoice keeps 850 - 500.25 = 349.75, and the other is untouched.
            Assert.Equal(new[] { 349.75, 1500.5 }, Saldos());
        }

        [Fact]
        public void ControlesAlGuardarUnCobro()
        {
            DosFacturas();
            long[] ids = Deudas();
            // The remainder must sit on a marked debt; ids[1] is not marked.
            Assert.Equal("¡Debe dejar el Saldo en una deuda seleccionada!",
                Assert.Throws<ArgumentException>(() => Pagar(70, new[] { ids[0] }, ids[1] + "|")).Message);
            // Paying 10 on both leaves 2350.5 - 10 = 2340.5, more than the 1500.5 of the debt
            // chosen to carry it.
            Assert.StartsWith("¡El Saldo del Pago debe ser menor que el del Comprobante!",
                Assert.Throws<ArgumentException>(() => Pagar(10, ids, ids[1] + "|")).Message);
            // A marked debt with nothing paid is refused.
            Assert.Equal("¡Debe Cancelar la Deuda!",
                Assert.Throws<ArgumentException>(() => Pagar(0, new[] { ids[1] }, ids[1] + "|")).Message);

            // Marks changed after the balance was worked out: the payment on account no longer adds up.
            cobros.CambioDeudasLP(0, 0, false, 1, false);
            cobros.MarcarDesmarcarDeuda(ids[0]);
            cobros.TotalaPagar();
            var cobro = new E_Cobro { Pesos = 900.5 };
            // Paying 900.5 against 850 gives -50.5.
            Assert.Equal(-50.5, cobros.CalcularSaldo(cobro), 6);
            cobros.MarcarDesmarcarDeuda(ids[1]);
            cobros.TotalaPagar();
            cobros.SetNew();
            Assert.Equal("¡Este Pago a Cuenta no es Valido!", Assert.Throws<ArgumentException>(() =>
                cobros.Save(0, 1, "", "", ids[0] + "|", DateTime.Today, 1, "obs", cobro, DateTime.Today)).Message);
            // The refused Save writes no receipt.
            Assert.Equal(0L, BaseDatos.Valor("select count(*) from Cobros"));
        }

        [Fact]
        public void FinalizarConComprobantesIncluidos()
        {
            DosFacturas();
            cobros.AgregarComprobante(1, 1, 850);
            // Includes both invoices in full in the payment that Finalizar writes.
            cobros.AgregarComprobante(1, 2, 1500.5);
            cobros.Finalizar(1, 1, 1, 2350.5, 0, new DateTime(2026, 12, 1, 10, 30, 0), new DateTime(2026, 11, 30));
            Assert.Equal(new[] { 0.0, 0.0 }, Saldos());
            Assert.Equal(2350.5, BaseDatos.Valor("select Importe from CajaMovimientos where ComprobanteTipo=20"));
            // Finalizar takes the registration time first and the voucher date last. Both are
            // stored as "yyyy-MM-dd HH:mm:ss" text.
            Assert.Equal(new object[] { "2026-11-30 00:00:00", "2026-12-01 10:30:00" }, bd.GetDTLite("select FechaComprobante, FechaRegistro from Cobros").Rows[0].ItemArray);

            // With no voucher included, the payment stays on account.
            cobros.Finalizar(1, 1, 1, 200, 0, DateTime.Now, DateTime.Now);
            // The second receipt gets id 2 and posts all 200 to both the register and the ledger.
            Assert.Equal(200.0, BaseDatos.Valor("select Importe from CajaMovimientos where ComprobanteTipo=20 and ComprobanteId=2"));
            Assert.Equal(200.0, BaseDatos.Valor("select Haber from CuentaCorrienteClientes where CompDocTipo=20 and CompDocId=2"));
        }

        [Fact]
        public void LasFechasDelLibroVanEnUtc()
        {
            string zona = Environment.GetEnvironmentVariable("TZ");
            // Buenos Aires is three hours behind UTC, so 22:00 on 14 December is stored as 01:00Z
            // on the 15th.
            Environment.SetEnvironmentVariable("TZ", "America/Argentina/Buenos_Aires");
            TimeZoneInfo.ClearCachedData();
            try
            {
                var fecha = new DateTime(2026, 12, 14, 22, 0, 0);
                cuenta.Registrar(1, fecha, fecha, 1, 1, 100, 0, 100);
                Assert.Equal("2026-12-15 01:00:00Z", BaseDatos.Valor("select FechaRegistro from CuentaCorrienteClientes"));
                // Registering the same document again writes the due date in UTC as well.
                cuenta.Registrar(1, fecha, fecha, 1, 1, 100, 0, 100);
                Assert.Equal("2026-12-15 01:00:00Z", BaseDatos.Valor("select FechaVencimiento from CuentaCorrienteClientes"));
            }
            finally
            {
                // Restores the zone and clears the cached data so that later tests see the
                // machine's own zone.
                Environment.SetEnvironmentVariable("TZ", zona);
                TimeZoneInfo.ClearCachedData();
            }
        }

        [Fact]
        public void ChequeRecibido()
        {
            cobros.AgregarChequeRecibido(20, 1, 250.5, DateTime.Today.AddDays(10), DateTime.Today, "Cobro", "000123", "Banco Nacion");
            // Type, voucher, amount, number and bank are stored as given.
            Assert.Equal(new object[] { 20L, 1L, 250.5, "000123", "Banco Nacion" },
                bd.GetDTLite("select ComprobanteTipo, Comprobante, Importe, Nro, Entidad from ChequesRecibidos").Rows[0].ItemArray);
        }

        [Fact]
        public void AnularUnCobro()
        {
            DosFacturas();
            int otro = Cliente("Kiosco Sur");
            long[] ids = Deudas();
            // Receipt 1 pays 500.25 of the 850 invoice.
            Pagar(500.25, new[] { ids[0] }, ids[0] + "|");
            // Voiding the whole receipt sets FechaBorrado, restores both balances and deactivates
            // its cash movements, links and ledger entry.
            cobros.Anular(1, true, false, false, 1);
            Assert.NotEqual("01/01/1900", BaseDatos.Valor("select FechaBorrado from Cobros where Id=1"));
            Assert.Equal(new[] { 850.0, 1500.5 }, Saldos());
            Assert.Equal(0L, BaseDatos.Valor("select count(*) from CajaMovimientos where Borrado=0"));
            Assert.Equal(0L, BaseDatos.Valor("select count(*) from CobrosCuentaCorriente where Borrado=0"));
            Assert.Equal(1L, BaseDatos.Valor("select Borrado from CuentaCorrienteClientes where CompDocTipo=20"));
            Assert.Empty(cobros.GetRecibos(1, "01/01/1900", "2000-01-01").Rows);
            // A receipt already voided is refused on a second void.
            Assert.Equal("Recibo involucrado en Cobro Posterior (o Anulado)", Assert.Throws<ArgumentException>(() => cobros.Anular(1, true, false, false, 1)).Message);

            // Undoing only the links keeps the receipt.
            Pagar(2350.5, ids, ids[0] + "|" + ids[1] + "|");
            // Undoing only the links restores both debts but leaves the receipt itself undeleted.
            cobros.Anular(2, false, true, false, 1);
            Assert.Equal(new[] { 850.0, 1500.5 }, Saldos());
            Assert.Equal(0L, BaseDatos.Valor("select count(*) from CobrosCuentaCorriente where Borrado=0"));
            Assert.Equal("01/01/1900", BaseDatos.Valor("select FechaBorrado from Cobros where Id=2"));

            // Moving the receipt to another customer leaves it there as a credit.
            Pagar(2350.5, ids, ids[0] + "|" + ids[1] + "|");
            // Receipt 3 is moved to the other customer, id 2. Both the receipt and its ledger
            // entry carry the whole 2350.5 as a negative balance, while customer 1's debts go back
            // to full.
            cobros.Anular(3, false, false, true, otro);
            Assert.Equal(new[] { 850.0, 1500.5 }, Saldos());
            Assert.Equal(new object[] { 2L, -2350.5 }, bd.GetDTLite("select ClienteId, Saldo from Cobros where Id=3").Rows[0].ItemArray);
            Assert.Equal(new object[] { 2L, -2350.5 }, bd.GetDTLite("select ClienteId, Saldo from CuentaCorrienteClientes where CompDocTipo=20 and CompDocId=3").Rows[0].ItemArray);
        }
    }
}
