/*
 * Passes a client id with the name "Setnotificaciones" to oenonq.actualizarBD and returns its
 * boolean result.
 */
namespace Kiosco.Negocios
{
    public class Notificaciones
    {
        Selnelio.Datos.executeQuery oeq = new Selnelio.Datos.executeQuery();
        Selnelio.Datos.executeNonquery oenonq = new Selnelio.Datos.executeNonquery();
        public bool ingresarSolicitud(string ClienteId)
        {
            return oenonq.actualizarBD("Setnotificaciones", ClienteId);
        }
    }
}
