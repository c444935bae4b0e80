/*
 * Passes purchase line items to D_ComprasRenglones for insertion or deletion, creating a new data
 * object on each call.
 */
using Kiosco.Datos;

namespace Kiosco.Negocios
{
    public class N_ComprasRenglones 
    {
		public void InsertarDetalle( E_ComprasRenglon item)
		{
          D_ComprasRenglones objC;
          try
          {
            objC= new D_ComprasRenglones();
            // Exceptions from the data layer reach the caller; the finally block only clears the
            // local reference.
            objC.InsertarDetalle(item);
          }
          finally
          {
            objC=null;
          }
		}

		public void EliminarDetalle(E_ComprasRenglon item)
		{
           D_ComprasRenglones objC;
           
           try
           {
            objC= new D_ComprasRenglones();
            objC.EliminarDetalle(item);          
           }
           finally
           {
            objC=null;
           }           
        }


    }
}
