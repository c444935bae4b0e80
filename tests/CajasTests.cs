/*
 * Tests cash registers and their sessions through N_Cajas, N_CajaMovimientos and D_Cajas. A
 * session is a CajaRegistro row that Abrecaja opens for a register and a user. Movements are
 * posted into a session, and Transferir moves money between sessions and may close or reopen them.
 * AnularMovimiento voids vouchers and writes counter-entries when a session has been closed. Most
 * tests start from TresSesiones, whose fixed ids the literal session, register and user numbers
 * rely on. Balances are read through the Pesos column of GetDisponibles, and raw SQL checks
 * CajaMovimientos and MovimientosEntreCajas.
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
    /// Uses the same BaseDatos fixture as the other classes, so no two of them touch the database
    /// files at the same time.
    /// </summary>
    [Collection("bd")]
    public class CajasTests
    {
        readonly N_Cajas cajas = new N_Cajas();
        readonly N_CajaMovimientos movimientos = new N_CajaMovimientos();
        readonly D_Manager bd = new D_Manager();

        public CajasTests(BaseDatos baseDatos)
        {
            // Rebuilds the tables before each test, since the fixture constructor runs only once
            // per collection.
            baseDatos.Reset();
        }

        /// <summary>
        /// Registers Central (1), Mostrador (2), Deposito (3) and Kiosco (4); users Ana (1), Beto (2)
        /// and Caro (3). Registers 1, 2 and 4 are opened in that order, so session 1 is Ana's on
        /// register 1, session 2 Caro's on register 2 and session 3 Beto's on register 4.
        /// </summary>
        void TresSesiones()
        {
            // Registers get ids 1 to 4 in this order.
            foreach (var nombre in new[] { "Central", "Mostrador", "Deposito", "Kiosco" })
                cajas.Add(new E_Caja { Nombre = nombre });
            var usuarios = new D_Usuarios();
            foreach (var nombre in new[] { "Ana", "Beto", "Caro" })
                usuarios.Add(new E_Usuario { Nombre = nombre, Usuario = nombre.ToLower(), Contraseña = "x" });
            // Abrecaja takes the register first and the user second: register 2 goes to user 3
            // (Caro) and register 4 to user 2 (Beto). Register 3, Deposito, is never opened.
            movimientos.Abrecaja(1, 1);
            movimientos.Abrecaja(2, 3);
            movimientos.Abrecaja(4, 2);
        }

        double Pesos(int sesion)
        {
            // The session's pesos balance, taken from the first row of GetDisponibles with false.
            return Convert.ToDouble(cajas.GetDisponibles(sesion, false).Rows[0]["Pesos"]);
        }

        string Cierre(int sesion)
        {
            // FechaCierre as text. An open session reads "01/01/1900" in the tests' date format.
            return bd.GetDTLite("select FechaCierre from CajaRegistro where Id=" + sesion).Rows[0][0].ToString();
        }

        [Fact]
        public void CajasSeAgreganLeenCambianYBorran()
        {
            cajas.Add(new E_Caja { Nombre = "Central" });
            cajas.Add(new E_Caja { Nombre = "Mostrador" });
            Assert.Equal(new[] { "Central", "Mostrador" }, cajas.GetAll().ConvertAll(c => c.Nombre));
            // GetFirst returns only the first register, Central.
            var primera = Assert.Single(cajas.GetFirst());
            Assert.Equal("Central", Assert.Single(cajas.GetOne(primera.Id)).Nombre);

            primera.Nombre = "Caja central";
            cajas.Update(primera);
            Assert.Equal("Caja central", cajas.GetOne(primera.Id)[0].Nombre);
            // After Delete, GetOne returns an empty list and GetAll keeps only Mostrador.
            cajas.Delete((int)primera.Id);
            Assert.Empty(cajas.GetOne(primera.Id));
            Assert.Equal("Mostrador", Assert.Single(cajas.GetAll()).Nombre);
        }

        [Fact]
        public void SesionesAbiertasSusCajasUsuariosYSaldos()
        {
            TresSesiones();

            // With 0, GetAbiertas lists all three open sessions.
            Assert.Equal(3, cajas.GetAbiertas(0).Rows.Count);
            // With 2, only Beto's session is listed: its Cajero column holds the register name
            // "Kiosco", and CajaRegId is session 3.
            var abierta = cajas.GetAbiertas(2).Rows[0];
            Assert.Equal(new object[] { "Kiosco", 3L }, new[] { abierta["Cajero"], abierta["CajaRegId"] });
            // Only Deposito was never opened. A name fragment filters the list, so "Cen" finds
            // nothing because Central is open.
            Assert.Equal("Deposito", Assert.Single(BaseDatos.Columna(cajas.GetNoAbiertas(""), "Nombre")));
            Assert.Equal(1, cajas.GetNoAbiertas("Dep").Rows.Count);
            Assert.Equal(0, cajas.GetNoAbiertas("Cen").Rows.Count);
            // Session 3 belongs to register 4 and user 2.
            Assert.Equal(new[] { 4, 2 }, new[] { cajas.GetCajaId(3), cajas.GetUsuarioId(3) });
            Assert.True(cajas.TieneCajaUsuario(2));
            Assert.False(cajas.TieneCajaUsuario(9));

            // Zero both for a user with no movements yet and for a user who does not exist.
            Assert.Equal(0, cajas.GetSaldoCajaUsuario(2));
            Assert.Equal(0, cajas.GetSaldoCajaUsuario(9));
            // 101 is the pesos cash operation. The first movement comes in and the second goes
            // out, both on session 3.
            movimientos.RegistrarMovimiento(7, 1, 101, 0, DateTime.Today, 1250.50, true, 3);
            movimientos.RegistrarMovimiento(8, 1, 101, 0, DateTime.Today, 300.25, false, 3);
            // 1250.50 - 300.25 = 950.25, compared to 6 decimal places.
            Assert.Equal(950.25, cajas.GetSaldoCajaUsuario(2), 6);

            string nombre = "";
            DateTime apertura = DateTime.MinValue;
            long sesion = 0;
            // Looks up voucher 8 of type 1, which was posted on session 3. The refs come back with
            // the register and user names, the opening date and the session id.
            new D_Cajas().GetCajaNombre(1, 8, ref nombre, ref apertura, ref sesion);
            Assert.Equal(new object[] { "Kiosco Beto", DateTime.Today, 3L }, new object[] { nombre, apertura.Date, sesion });
        }

        [Fact]
        public void SesionesDesdeUnaFechaConSusIngresos()
        {
            TresSesiones();
            movimientos.RegistrarMovimiento(7, 1, 101, 0, DateTime.Today, 1250.50, true, 3);
            movimientos.RegistrarMovimiento(8, 1, 101, 0, DateTime.Today, 300.25, false, 3);
            // Option 2 with amount 0 closes session 3, as the listings below show.
            cajas.Transferir(3, 1, 1, 0, cajas.GetAbiertas(0), 2, 1);
            var registros = new D_Cajas();

            var kiosco = Assert.Single(registros.GetCajasRegistros(DateTime.Today, 4).Rows.Cast<DataRow>());
            // Ingreso counts only incoming money, 1250.5, and leaves out the 300.25 that went out.
            Assert.Equal(1250.5, kiosco["Ingreso"]);
            // From the last day of last month the closed session 3 is listed; from tomorrow only the open ones.
            Assert.Equal(new[] { "1", "2", "3" }, BaseDatos.Columna(registros.GetCajasRegistros(DateTime.Today.AddDays(-DateTime.Today.Day), 0), "id"));
            Assert.Equal(new[] { "1", "2" }, BaseDatos.Columna(registros.GetCajasRegistros(DateTime.Today.AddDays(1), 0), "id"));
        }

        [Fact]
        public void MovimientosEgresoNegativoYSesionCerrada()
        {
            TresSesiones();
            movimientos.RegistrarMovimiento(5, 1, 101, 0, DateTime.Today, 100, true, 3);
            movimientos.RegistrarMovimiento(6, 1, 101, 0, DateTime.Today, 30.5, false, 3);
            movimientos.RegistrarMovimiento(6, 1, 102, 0, DateTime.Today, 9, true, 3);
            // An outgoing movement is stored with a negative amount.
            Assert.Equal(-30.5, bd.GetDTLite("select Importe from CajaMovimientos where ComprobanteId=6 and DocumentoTipo=101").Rows[0][0]);
            // 100 - 30.5 = 69.5. The 9 posted as operation 102 (dollars) does not count in Pesos.
            Assert.Equal(69.5, Pesos(3));

            // Option 2 closes session 3: payments (20) and supplier payments (30) are refused there, not in session 2.
            cajas.Transferir(3, 2, 3, 0, cajas.GetAbiertas(0), 2, 1);
            var error = Assert.Throws<ArgumentException>(() => movimientos.RegistrarMovimiento(9, 20, 101, 0, DateTime.Today, 10, true, 3));
            Assert.Equal("La caja de Origen/destino esta cerrada.", error.Message);
            Assert.Throws<ArgumentException>(() => movimientos.RegistrarMovimiento(9, 30, 101, 0, DateTime.Today, 10, true, 3));
            // Type 1 is still accepted on the closed session: 69.5 + 10 = 79.5. The type 20
            // voucher on open session 2 gives it 10.
            movimientos.RegistrarMovimiento(9, 1, 101, 0, DateTime.Today, 10, true, 3);
            movimientos.RegistrarMovimiento(10, 20, 101, 0, DateTime.Today, 10, true, 2);
            Assert.Equal(new[] { 79.5, 10 }, new[] { Pesos(3), Pesos(2) });
        }

        [Fact]
        public void TransferenciaDeUnaSesionAOtraYDetalleDeLaSesion()
        {
            TresSesiones();
            movimientos.RegistrarMovimiento(5, 1, 101, 0, DateTime.Today, 1250.50, true, 3);
            // Operation 110 with document 4 does not add to Pesos.
            movimientos.RegistrarMovimiento(6, 20, 110, 4, DateTime.Today, 300.25, true, 3);
            // No destination user: it is Caro's, from the open sessions; the origin user is Beto.
            cajas.Transferir(3, 2, 0, 40.5, cajas.GetAbiertas(0), 1, 1);

            var entre = bd.GetDTLite("select IngresoUsuarioId, IngresaCajaRegistroId, EgresoUsuarioId, EgresoCajaRegistroId, Importe from MovimientosEntreCajas").Rows[0];
            // Caro's session 2 receives and Beto's session 3 pays out 40.5.
            Assert.Equal(new object[] { 3L, 2L, 2L, 3L, 40.5 }, entre.ItemArray);
            // Session 3 goes from 1250.5 to 1250.5 - 40.5 = 1210, and session 2 holds the 40.5.
            // The 300.25 under operation 110 stays out of Pesos.
            Assert.Equal(new[] { 1210.0, 40.5 }, new[] { Pesos(3), Pesos(2) });
            // Option 1 moves money without closing session 3.
            Assert.Equal("01/01/1900", Cierre(3));

            // GetDetalle gives one row per voucher type on the session: 1, 20 and the transfer's
            // 200.
            var detalle = movimientos.GetDetalle(3, false);
            Assert.Equal(new[] { "1", "20", "200" }, BaseDatos.Columna(detalle, "comprobantetipo").OrderBy(t => t));
            var porTipo = detalle.Select("comprobantetipo=20")[0];
            // The 300.25 under operation 110 is listed as ChequesTerceros, not pesos, and is
            // marked "i" as incoming.
            Assert.Equal(new object[] { 0.0, 300.25, "i" }, new[] { porTipo["pesos"], porTipo["ChequesTerceros"], porTipo["ie"] });
            var transferencia = detalle.Select("comprobantetipo=200")[0];
            // The transfer leaves session 3, so it reads -40.5 and is marked "e".
            Assert.Equal(new object[] { -40.5, "e" }, new[] { transferencia["pesos"], transferencia["ie"] });
            Assert.Equal(1250.5, detalle.Select("comprobantetipo=1")[0]["pesos"]);
        }

        [Fact]
        public void TransferenciaConCierreYReaperturaParaElDestino()
        {
            TresSesiones();
            // Option 3 from session 3 to itself closes it and opens session 4 on register 4 for Ana.
            cajas.Transferir(3, 3, 1, 10.25, cajas.GetAbiertas(0), 3, 1);
            // Closing sets a real FechaCierre in place of the default.
            Assert.NotEqual("01/01/1900", Cierre(3));
            // Beto has no open session left.
            Assert.False(cajas.TieneCajaUsuario(2));
            Assert.Equal(4L, cajas.GetAbiertas(1).Select("CajaId=4")[0]["CajaRegId"]);
            // 10.25 leaves closed session 3 and arrives in the new session 4.
            Assert.Equal(new[] { -10.25, 10.25 }, new[] { Pesos(3), Pesos(4) });

            // Between two sessions, option 3 closes session 2 and opens session 5 on register 2 for Ana.
            cajas.Transferir(2, 1, 1, 5, cajas.GetAbiertas(0), 3, 1);
            Assert.NotEqual("01/01/1900", Cierre(2));
            Assert.Equal(5L, cajas.GetAbiertas(1).Select("CajaId=2")[0]["CajaRegId"]);
            // Session 2 gives 5 and session 1 receives it.
            Assert.Equal(new[] { -5.0, 5 }, new[] { Pesos(2), Pesos(1) });
        }

        [Fact]
        public void AnularCobrosConChequesYPagosDeSesionesCerradas()
        {
            TresSesiones();
            // A payment with a third-party cheque, voided while the cheque is still in the register.
            movimientos.RegistrarMovimiento(60, 20, 110, 7, DateTime.Today, 300.25, true, 2);
            // Voucher 60 has both a cheque movement and a cash movement. Voiding it removes both,
            // so no active movement is left.
            movimientos.RegistrarMovimiento(60, 20, 101, 0, DateTime.Today, 100, true, 2);
            movimientos.AnularMovimiento(60, 20);
            Assert.Equal(0, bd.GetDTLite("select * from CajaMovimientos where Borrado=0").Rows.Count);

            // Once the cheque has gone out in a supplier payment, the payment that brought it is refused.
            movimientos.RegistrarMovimiento(61, 20, 110, 8, DateTime.Today, 300.25, true, 2);
            // Voucher 70 takes cheque 8 out of session 2 again.
            movimientos.RegistrarMovimiento(70, 30, 110, 8, DateTime.Today, 300.25, false, 2);
            Assert.Equal("Existen Documentos que no estan en caja", Assert.Throws<ArgumentException>(() => movimientos.AnularMovimiento(61, 20)).Message);

            // A cheque that a transfer has taken on to session 3 is counter-posted from there.
            movimientos.RegistrarMovimiento(62, 20, 110, 9, DateTime.Today, 300.25, true, 2);
            movimientos.RegistrarMovimiento(3, 200, 110, 9, DateTime.Today, 300.25, false, 2);
            movimientos.RegistrarMovimiento(3, 200, 110, 9, DateTime.Today, 300.25, true, 3);
            movimientos.AnularMovimiento(62, 20);
            // The counter-posting of voucher 62 goes into session 3 and out of session 2 for the
            // cheque's 300.25.
            Assert.Equal(new object[] { 3L, 2L, 300.25 }, bd.GetDTLite("select IngresaCajaRegistroId, EgresoCajaRegistroId, Importe from MovimientosEntreCajas where ComprobanteId=62").Rows[0].ItemArray);

            // Vouchers of a closed session get a counter-entry into the open session of register 1.
            movimientos.RegistrarMovimiento(51, 20, 101, 0, DateTime.Today, 1250.50, true, 2);
            movimientos.RegistrarMovimiento(52, 30, 101, 0, DateTime.Today, 25, false, 2);
            movimientos.RegistrarMovimiento(53, 30, 120, 5, DateTime.Today, 40, false, 2);
            // Voucher 53 has a 40 movement under operation 120 and a 10.5 cash movement. Only the
            // 10.5 gets a counter-entry.
            movimientos.RegistrarMovimiento(53, 30, 101, 0, DateTime.Today, 10.5, false, 2);
            // Option 2 closes session 2 before the three vouchers are voided.
            cajas.Transferir(2, 1, 1, 0, cajas.GetAbiertas(0), 2, 1);
            movimientos.AnularMovimiento(51, 20);
            movimientos.AnularMovimiento(52, 30);
            movimientos.AnularMovimiento(53, 30);
            var contra = bd.GetDTLite("select ComprobanteId, IngresaCajaRegistroId, EgresoCajaRegistroId, Importe from MovimientosEntreCajas where ComprobanteTipo in (20, 30) order by Id");
            Assert.Equal(3, contra.Rows.Count);
            // The incoming payment goes back into session 2 and out of session 1. Both outgoing
            // vouchers go the opposite way, for 25 and 10.5.
            Assert.Equal(new object[] { 51L, 2L, 1L, 1250.5 }, contra.Rows[0].ItemArray);
            Assert.Equal(new object[] { 52L, 1L, 2L, 25.0 }, contra.Rows[1].ItemArray);
            Assert.Equal(new object[] { 53L, 1L, 2L, 10.5 }, contra.Rows[2].ItemArray);
        }

        long Activos(int comprobante)
        {
            // Counts the active movements of a voucher id whatever its type, so ids are kept
            // unique across types in these tests.
            return (long)BaseDatos.Valor("select count(*) from CajaMovimientos where Borrado=0 and ComprobanteId=" + comprobante);
        }

        [Fact]
        public void AnularTransferenciasYPagosDeDosSesiones()
        {
            TresSesiones();
            // Transfer 1 takes pesos from session 3 to 2; transfers 2 and 3 take cheque 9 from 3 to 2 and on to 1.
            cajas.Transferir(3, 2, 0, 40.5, cajas.GetAbiertas(0), 1, 1);
            movimientos.RegistrarMovimiento(2, 200, 110, 9, DateTime.Today, 300, false, 3);
            movimientos.RegistrarMovimiento(2, 200, 110, 9, DateTime.Today, 300, true, 2);
            movimientos.RegistrarMovimiento(3, 200, 110, 9, DateTime.Today, 300, false, 2);
            movimientos.RegistrarMovimiento(3, 200, 110, 9, DateTime.Today, 300, true, 1);
            // Voiding transfer 1 deactivates all of its movements.
            movimientos.AnularMovimiento(1, 200);
            Assert.Equal(0, Activos(1));
            // Transfer 2 cannot be voided while transfer 3 has taken cheque 9 on to session 1.
            // Voiding 3 first lets 2 go through, so the order matters.
            Assert.StartsWith("Algunos de los Cheques", Assert.Throws<ArgumentException>(() => movimientos.AnularMovimiento(2, 200)).Message);
            movimientos.AnularMovimiento(3, 200);
            movimientos.AnularMovimiento(2, 200);
            Assert.Equal(new[] { 0L, 0L }, new[] { Activos(2), Activos(3) });

            // A payment with a reconciled own cheque (bank movement 5) cannot be voided and stays.
            // Nothing in the build writes BancosMovimientos.
            bd.SQLExecuteLite("insert into BancosMovimientos (Id, ImporteConciliado) values (5, 40)");
            movimientos.RegistrarMovimiento(82, 30, 120, 5, DateTime.Today, 40, false, 1);
            Assert.StartsWith("El Pago Involucra Cheques Propios Conciliados", Assert.Throws<ArgumentException>(() => movimientos.AnularMovimiento(82, 30)).Message);
            // The refused void leaves the payment's movement active.
            Assert.Equal(1, Activos(82));

            // Payments 80 (type 30) and 81 (type 210) from sessions 2 and 3, both then closed: one
            // counter-entry per session, for its own amount, and the movements voided.
            movimientos.RegistrarMovimiento(80, 30, 101, 0, DateTime.Today, 100, false, 2);
            movimientos.RegistrarMovimiento(80, 30, 101, 0, DateTime.Today, 40.5, false, 3);
            movimientos.RegistrarMovimiento(81, 210, 101, 0, DateTime.Today, 20, false, 2);
            cajas.Transferir(2, 1, 1, 0, cajas.GetAbiertas(0), 2, 1);
            // Option 2 closes sessions 2 and 3 in turn.
            cajas.Transferir(3, 1, 1, 0, cajas.GetAbiertas(0), 2, 1);
            movimientos.AnularMovimiento(80, 30);
            movimientos.AnularMovimiento(81, 210);
            var contra = bd.GetDTLite("select ComprobanteId, IngresaCajaRegistroId, EgresoCajaRegistroId, Importe from MovimientosEntreCajas where ComprobanteTipo in (30, 210) order by Id");
            Assert.Equal(3, contra.Rows.Count);
            // Rows are ordered by Id, and session 3's 40.5 for voucher 80 comes before session 2's
            // 100. Every counter-entry goes into session 1.
            Assert.Equal(new object[] { 80L, 1L, 3L, 40.5 }, contra.Rows[0].ItemArray);
            Assert.Equal(new object[] { 80L, 1L, 2L, 100.0 }, contra.Rows[1].ItemArray);
            Assert.Equal(new object[] { 81L, 1L, 2L, 20.0 }, contra.Rows[2].ItemArray);
            // Both vouchers end with no active movements.
            Assert.Equal(new[] { 0L, 0L }, new[] { Activos(80), Activos(81) });
        }
    }
}
