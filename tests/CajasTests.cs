using System;
using System.Data;
using Kiosco.Datos;
using Kiosco.Negocios;
using Xunit;

namespace Kiosco.Tests
{
    [Collection("bd")]
    public class CajasTests
    {
        readonly N_Cajas cajas = new N_Cajas();
        readonly N_CajaMovimientos movimientos = new N_CajaMovimientos();
        readonly D_Manager bd = new D_Manager();

        public CajasTests(BaseDatos baseDatos)
        {
            baseDatos.Reset();
        }

        /// <summary>Two registers (1 and 2) and two users (1 and 2), with one open session each: 1 and 2.</summary>
        void DosCajasAbiertas()
        {
            cajas.Add(new E_Caja { Nombre = "Central" });
            cajas.Add(new E_Caja { Nombre = "Mostrador" });
            var usuarios = new D_Usuarios();
            usuarios.Add(new E_Usuario { Nombre = "Ana", Usuario = "ana", Contraseña = "a" });
            usuarios.Add(new E_Usuario { Nombre = "Beto", Usuario = "beto", Contraseña = "b" });
            movimientos.Abrecaja(1, 1);
            movimientos.Abrecaja(2, 2);
        }

        double Pesos(int sesion)
        {
            return Convert.ToDouble(cajas.GetDisponibles(sesion, false).Rows[0]["Pesos"]);
        }

        string Cierre(int sesion)
        {
            return bd.GetDTLite("select FechaCierre from CajaRegistro where Id=" + sesion).Rows[0][0].ToString();
        }

        [Fact]
        public void CajasSeAgreganLeenCambianYBorran()
        {
            cajas.Add(new E_Caja { Nombre = "Central" });
            cajas.Add(new E_Caja { Nombre = "Mostrador" });
            Assert.Equal(new[] { "Central", "Mostrador" }, cajas.GetAll().ConvertAll(c => c.Nombre));
            var primera = Assert.Single(cajas.GetFirst());
            Assert.Equal("Central", Assert.Single(cajas.GetOne(primera.Id)).Nombre);

            primera.Nombre = "Caja central";
            cajas.Update(primera);
            Assert.Equal("Caja central", cajas.GetOne(primera.Id)[0].Nombre);
            cajas.Delete((int)primera.Id);
            Assert.Empty(cajas.GetOne(primera.Id));
            Assert.Equal("Mostrador", Assert.Single(cajas.GetAll()).Nombre);
        }

        [Fact]
        public void SesionesAbiertasSusCajasUsuariosYSaldos()
        {
            DosCajasAbiertas();
            cajas.Add(new E_Caja { Nombre = "Deposito" });

            Assert.Equal(2, cajas.GetAbiertas(0).Rows.Count);
            var abierta = cajas.GetAbiertas(2).Rows[0];
            Assert.Equal("Mostrador", abierta["Cajero"]);
            Assert.Equal(2L, abierta["CajaRegId"]);
            Assert.Equal("Deposito", cajas.GetNoAbiertas("").Rows[0]["Nombre"]);
            Assert.Equal(1, cajas.GetNoAbiertas("Dep").Rows.Count);
            Assert.Equal(0, cajas.GetNoAbiertas("Cen").Rows.Count);
            Assert.Equal(2, cajas.GetCajaId(2));
            Assert.Equal(2, cajas.GetUsuarioId(2));
            Assert.True(cajas.TieneCajaUsuario(1));
            Assert.False(cajas.TieneCajaUsuario(3));

            movimientos.RegistrarMovimiento(7, 1, 101, 0, DateTime.Today, 100, true, 2);
            movimientos.RegistrarMovimiento(8, 1, 101, 0, DateTime.Today, 30, false, 2);
            Assert.Equal(70, cajas.GetSaldoCajaUsuario(2));

            var registros = new D_Cajas().GetCajasRegistros(DateTime.Today, 2);
            Assert.Equal(1, registros.Rows.Count);
            Assert.Equal(100.0, Convert.ToDouble(registros.Rows[0]["Ingreso"]));
            Assert.Equal(2, new D_Cajas().GetCajasRegistros(DateTime.Today, 0).Rows.Count);

            string nombre = "";
            DateTime apertura = DateTime.MinValue;
            long sesion = 0;
            new D_Cajas().GetCajaNombre(1, 8, ref nombre, ref apertura, ref sesion);
            Assert.Equal("Mostrador Beto", nombre);
            Assert.Equal(DateTime.Today, apertura.Date);
            Assert.Equal(2, sesion);
        }

        [Fact]
        public void MovimientosEgresoNegativoYCajaCerrada()
        {
            DosCajasAbiertas();
            movimientos.RegistrarMovimiento(5, 1, 101, 0, DateTime.Today, 100, true, 1);
            movimientos.RegistrarMovimiento(6, 1, 101, 0, DateTime.Today, 30, false, 1);
            movimientos.RegistrarMovimiento(6, 1, 102, 0, DateTime.Today, 9, true, 1);
            Assert.Equal(-30.0, bd.GetDTLite("select Importe from CajaMovimientos where ComprobanteId=6 and DocumentoTipo=101").Rows[0][0]);
            Assert.Equal(70, Pesos(1));

            // Option 2 closes session 1 of register 1: payments (20) and supplier payments (30) are refused there.
            cajas.Transferir(1, 2, 2, 0, cajas.GetAbiertas(0), 2, 1);
            var error = Assert.Throws<ArgumentException>(() => movimientos.RegistrarMovimiento(9, 20, 101, 0, DateTime.Today, 10, true, 1));
            Assert.Equal("La caja de Origen/destino esta cerrada.", error.Message);
            Assert.Throws<ArgumentException>(() => movimientos.RegistrarMovimiento(9, 30, 101, 0, DateTime.Today, 10, true, 1));
            movimientos.RegistrarMovimiento(9, 1, 101, 0, DateTime.Today, 10, true, 1);
            Assert.Equal(80, Pesos(1));
        }

        [Fact]
        public void TransferenciaMuevePesosDeOrigenADestino()
        {
            DosCajasAbiertas();
            movimientos.RegistrarMovimiento(5, 1, 101, 0, DateTime.Today, 100, true, 1);
            cajas.Transferir(1, 2, 2, 40, cajas.GetAbiertas(0), 1, 1);

            var entre = bd.GetDTLite("select * from MovimientosEntreCajas").Rows[0];
            Assert.Equal(2L, entre["IngresaCajaRegistroId"]);
            Assert.Equal(1L, entre["EgresoCajaRegistroId"]);
            Assert.Equal(60, Pesos(1));
            Assert.Equal(40, Pesos(2));
            Assert.Equal("01/01/1900", Cierre(1));

            var detalle = movimientos.GetDetalle(1, false).Rows[0];
            Assert.Equal(-40.0, detalle["pesos"]);
            Assert.Equal("e", detalle["ie"]);
            Assert.Equal("i", movimientos.GetDetalle(2, false).Rows[0]["ie"]);
        }

        [Fact]
        public void TransferenciaConCierreYReaperturaParaElDestino()
        {
            DosCajasAbiertas();
            // Option 3 closes session 1 of register 1 and opens a new one there (3) for user 2.
            cajas.Transferir(1, 2, 2, 5, cajas.GetAbiertas(0), 3, 1);
            Assert.NotEqual("01/01/1900", Cierre(1));
            Assert.False(cajas.TieneCajaUsuario(1));
            var nueva = cajas.GetAbiertas(2).Select("CajaId=1")[0];
            Assert.Equal(3L, nueva["CajaRegId"]);
            Assert.Equal(-5, Pesos(1));
            Assert.Equal(5, Pesos(2));

            cajas.Transferir(2, 3, 2, 2, cajas.GetAbiertas(0), 2, 1);
            Assert.NotEqual("01/01/1900", Cierre(2));
            Assert.Equal("01/01/1900", Cierre(3));
            Assert.Equal(2, Pesos(3));
        }

        [Fact]
        public void AnularMovimientosDeUnComprobante()
        {
            DosCajasAbiertas();
            movimientos.RegistrarMovimiento(50, 20, 101, 0, DateTime.Today, 100, true, 2);
            movimientos.AnularMovimiento(50, 20);
            Assert.Equal(0, bd.GetDTLite("select * from CajaMovimientos where Borrado=0").Rows.Count);
            Assert.Equal(0, bd.GetDTLite("select * from MovimientosEntreCajas").Rows.Count);

            // A payment whose session is closed gets a counter-entry into the open session of register 1.
            movimientos.RegistrarMovimiento(51, 20, 101, 0, DateTime.Today, 80, true, 2);
            movimientos.RegistrarMovimiento(52, 30, 101, 0, DateTime.Today, 25, false, 2);
            movimientos.RegistrarMovimiento(53, 210, 101, 0, DateTime.Today, 12, true, 2);
            cajas.Transferir(2, 1, 1, 0, cajas.GetAbiertas(0), 2, 1);
            movimientos.AnularMovimiento(51, 20);
            var contra = bd.GetDTLite("select * from MovimientosEntreCajas where ComprobanteTipo=20").Rows[0];
            Assert.Equal(2L, contra["IngresaCajaRegistroId"]);
            Assert.Equal(1L, contra["EgresoCajaRegistroId"]);
            Assert.Equal(80.0, contra["Importe"]);
            Assert.Equal(-13, Pesos(2));

            movimientos.AnularMovimiento(52, 30);
            Assert.Equal(12, Pesos(2));
            movimientos.AnularMovimiento(53, 210);
            contra = bd.GetDTLite("select * from MovimientosEntreCajas where ComprobanteTipo=210").Rows[0];
            Assert.Equal(1L, contra["IngresaCajaRegistroId"]);
            Assert.Equal(2L, contra["EgresoCajaRegistroId"]);
            Assert.Equal(-12.0, contra["Importe"]);

            // The transfer branch compares DataColumn objects, so it always refuses.
            cajas.Transferir(1, 1, 1, 0, cajas.GetAbiertas(0), 1, 1);
            Assert.Throws<ArgumentException>(() => movimientos.AnularMovimiento(3, 200));
        }
    }
}
