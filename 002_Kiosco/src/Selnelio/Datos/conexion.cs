/*
 * Declares an empty class that has only a parameterless constructor.
 */
using System.Data.Common;

namespace Selnelio.Datos
{
  public class conexion
  {
    public conexion() { }
  }
}
