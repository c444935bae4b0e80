/*
 * Passes brand entities between callers and D_Marcas, creating a new D_Marcas on each call and
 * returning whatever it gives back, so nothing is kept between calls.
 */
using System.Data.SqlClient;
using Selnelio.Entidades;

namespace Selnelio.Datos
{
    public class N_Marcas
    {
        public Selnelio.Entidades.E_Marcas GetAll()
        {
            D_Marcas adapter = new D_Marcas();
            return adapter.GetAll();
        }

        public Selnelio.Entidades.E_Marcas GetFirst()
        {
            D_Marcas adapter = new D_Marcas();
            return adapter.GetFirst();
        }

        public Selnelio.Entidades.E_Marcas GetOne(decimal id)
        {
            D_Marcas adapter = new D_Marcas();
            return adapter.GetOne(id);
        }

        public int Add(Selnelio.Entidades.E_Marca item)
        {
            try
            {
                D_Marcas adapter = new D_Marcas();
                return adapter.Add(item);
            }
            finally
            {
            }
        }

        public void Update(Selnelio.Entidades.E_Marca item)
        {
            try
            {
                D_Marcas adapter = new D_Marcas();
                adapter.Update(item);
            }
            finally
            {
            }
        }

        public void Delete(int id)
        {
            try
            {
                D_Marcas adapter = new D_Marcas();
                adapter.Delete(id);
            }
            finally
            {
            }
        }
    }
}
