/*
 * consultar has an empty body, so calling it does nothing.
 */
using System.Data.SQLite;

namespace Selnelio.Datos
{
	public class executeQuery
	{

    private conexion oconexion = new conexion();

    public void consultar(string procedimiento, string cliente)
    {
    }  

  }

}
