/*
 * Lists the two data provider kinds, SQL and Access.
 */
namespace Kiosco.Negocios
{
    public enum TipoProveedorDatos
    {
        SQL,
        Access
    }
}
