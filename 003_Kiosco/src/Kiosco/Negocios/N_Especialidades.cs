/*
 * Thin pass-through to D_Especialidades for the specialty records: every method builds a fresh
 * D_Especialidades, forwards its argument and returns the result as is, holding no state of its
 * own between calls.
 */
using Kiosco.Datos;

namespace Kiosco.Negocios
{
    public class N_Especialidades
    {
        public E_Especialidades GetAll()
        {
            // There is no try block, so exceptions from the data layer reach the caller directly,
            // just as they do through the code-free finally blocks of the write methods.
            D_Especialidades lista = new D_Especialidades();
            return lista.GetAll();
        }

        public E_Especialidades GetFirst()
        {
            D_Especialidades datos = new D_Especialidades();
            return datos.GetFirst();
        }
        public E_Especialidades GetOne(decimal id)
        {
            D_Especialidades datos = new D_Especialidades();
            return datos.GetOne(id);
        }
        #region Modificar Registros

        public int Add(E_Especialidad item)
        {
            try
            {
                D_Especialidades datos = new D_Especialidades();
                // Returns the int that D_Especialidades.Add gives back.
                return datos.Add(item);
            }
            finally
            {
                //close data access helper object
     
            }
        }

        public void Update(E_Especialidad item)
        {
            try
            {
                D_Especialidades datos = new D_Especialidades();
                datos.Update(item);

            }
            finally
            {
               //close data access helper object
               
            }
        }

        public void Delete(int id)
        {
            try
            {
                D_Especialidades datos = new D_Especialidades();
                datos.Delete(id);
            }
            finally
            {
                //close data access helper object
     
            }
        }
        #endregion
    }

}
