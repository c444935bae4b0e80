/*
 * actualizarBD returns true for any arguments, and neither procedimiento nor ClienteId is read;
 * each instance also creates its own conexion.
 */
using System;
using System.Data.SqlClient;
using System.Data.SQLite;

namespace Selnelio.Datos
{
  public class executeNonquery
  {
    private conexion oconexion = new conexion();
    public bool actualizarBD(string procedimiento, string ClienteId)
    {
      try
      {
        return true;
      }
      catch (Exception e)
      {
        throw new Exception(e.Message);
      }
    }

  }
}
