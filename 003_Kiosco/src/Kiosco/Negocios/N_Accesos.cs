/*
 * Passes access-record requests straight through to D_Accesos: each method creates a new
 * D_Accesos, forwards its arguments and returns that result unchanged. No state is kept between
 * calls, so the methods can be called in any order.
 */
using System;
using Kiosco.Datos;
using Kiosco;

namespace Kiosco.Negocios
{
    public class N_Accesos
    {
        public E_Accesos GetAll()
        {
            try
            {
                D_Accesos lista = new D_Accesos();
                return lista.GetAll();
            }
            catch (Exception)
            {
                // The catch only rethrows with a bare throw, so the caller receives the data
                // layer's exception with its original stack trace intact.
                throw;
            }
        
        }
        public E_Accesos GetOne(decimal id)
        {
            try
            {
                D_Accesos accesos = new D_Accesos();
                return accesos.GetOne(id);
            }
            catch (Exception)
            {
                throw;
            }
        }

        public E_Accesos GetAllOleDB()
        {
            try
            {
                D_Accesos lista = new D_Accesos();
                return lista.GetAllOleDB();
            }
            catch (Exception)
            {
                throw;
            }

        }
        public E_Accesos GetFirst()
        {
          try
            {
                D_Accesos accesos = new D_Accesos();
                return accesos.GetFirst();
            }
            catch (Exception)
            {
              throw;
            }
        }
        /// <summary>
        /// Unlike the other readers this has no try block, but the outcome is the same: any
        /// exception from D_Accesos.GetByKey reaches the caller.
        /// </summary>
        public E_Accesos GetByKey(decimal id)
        {
            D_Accesos accesos = new D_Accesos();
            return  accesos.GetByKey(id);
        }
        #region Modificar Registros

        /// <summary>
        /// Returns the int that D_Accesos.Add produces; the finally block runs no code, so any
        /// failure propagates unchanged.
        /// </summary>
        public int Add(E_Acceso item)
        {
            try
            {
                D_Accesos objAccesos = new D_Accesos();
                return objAccesos.Add(item);
            }
            finally
            {
                //close data access helper object
        
            }
        }

        public void Update(E_Acceso item)
        {
            try
            {
                D_Accesos objAccesos = new D_Accesos();
                objAccesos.Update (item);
            }
            finally
            {
                //close data access helper object
               
            }
        }

        /// <summary>
        /// Identifiers are taken as int here, while the read methods take decimal.
        /// </summary>
        public void Delete(int id)
        {
            try
            {
                D_Accesos objAccesos = new D_Accesos();
                objAccesos.Delete(id);
            }
            finally
            {
                //close data access helper object
                
            }
        }
        #endregion
    }
}
