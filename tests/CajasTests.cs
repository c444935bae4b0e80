using Kiosco.Negocios;
using Xunit;

namespace Kiosco.Tests
{
    [Collection("bd")]
    public class CajasTests
    {
        public CajasTests(BaseDatos bd)
        {
            bd.Reset();
        }

        [Fact]
        public void UnaCajaAgregadaVuelveConSuNombre()
        {
            var cajas = new N_Cajas();
            cajas.Add(new E_Caja { Nombre = "Mostrador" });
            var leidas = cajas.GetOne(cajas.GetFirst()[0].Id);
            Assert.Equal("Mostrador", Assert.Single(leidas).Nombre);
        }
    }
}
