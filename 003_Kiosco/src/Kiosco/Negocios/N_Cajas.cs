/*
 * Business-layer access to cash registers: most methods forward to a new D_Cajas per call, and
 * Transferir forwards to D_CajaMovimientos. Two methods query CajaRegistro directly through the
 * shared D_Manager: one tells whether a user has a register whose FechaCierre is still
 * '01/01/1900', the other sums that register's movements.
 */
using System;
using Kiosco.Datos;
using System.Data;

namespace Kiosco.Negocios
{
    public class N_Cajas
    {
        /// <summary>
        /// Used only by TieneCajaUsuario and GetSaldoCajaUsuario.
        /// </summary>
        D_Manager objBD = new D_Manager();

        public E_Cajas GetAll()
        {
            Kiosco.Datos.D_Cajas data = new Kiosco.Datos.D_Cajas();
            return data.GetAll();
        }
        public E_Cajas GetFirst()
        {
            Kiosco.Datos.D_Cajas data = new Kiosco.Datos.D_Cajas();
            return data.GetFirst();
        }
        public E_Cajas GetOne(decimal id)
        {
            Kiosco.Datos.D_Cajas data = new Kiosco.Datos.D_Cajas();
            return data.GetOne(id);
        }
        public int Add(E_Caja item)
        {
            Kiosco.Datos.D_Cajas data = null;
            try
            {
                data = new Kiosco.Datos.D_Cajas();
                return data.Add(item);
            }
            finally
            {
                data = null;
            }
        }
        public void Update(E_Caja item)
        {
            Kiosco.Datos.D_Cajas data = null;
            try
            {
                data = new Kiosco.Datos.D_Cajas();
                data.Update(item);
            }
            finally
            {
                data = null;
            }
        }
        public void Delete(int id)
        {
            Kiosco.Datos.D_Cajas data = null;
            try
            {
                data = new Kiosco.Datos.D_Cajas();
                data.Delete(id);
            }
            finally
            {
                data = null;
            }
        }
        /// <summary>
        /// Trae el listado de las cajas disponibles para transferir algo
        /// </summary>

        public DataTable GetDisponibles(long CajaRegistroId, bool blnCajaCentral)
        {
            Kiosco.Datos.D_Cajas data = new Kiosco.Datos.D_Cajas();
            return data.GetDisponibles(CajaRegistroId, blnCajaCentral);
                
        }

        public int GetCajaId(int lngCajaRegistroid)
        {
            Kiosco.Datos.D_Cajas data = new Kiosco.Datos.D_Cajas();
            return data.GetCajaId(lngCajaRegistroid);
        }

        public int GetUsuarioId(int lngCajaRegistroid)
        {
            Kiosco.Datos.D_Cajas data = new Kiosco.Datos.D_Cajas();
            return data.GetusuarioId(lngCajaRegistroid);
        }
        public DataTable GetAbiertas(int Usuarioid)
        {
            Kiosco.Datos.D_Cajas data = new Kiosco.Datos.D_Cajas();
            return data.GetAbiertas(Usuarioid);
        }
        public DataTable GetNoAbiertas(string Usuarioid)
        {
            Kiosco.Datos.D_Cajas data = new Kiosco.Datos.D_Cajas();
            return data.GetNoAbiertas(Usuarioid);
        }

        /// <summary>
        /// The last two data-layer arguments are always false and 0 from this entry point; every
        /// other argument is passed through unchanged.
        /// </summary>
        public void Transferir(int CajaRegistroIdOrigen, int CajaRegistroIdDestino, int intUsuarioIdDestino,
                Double Pesos, DataTable DTCajasAbiertas, int intOpcion, int intTransferenciaDestino)
        {
            Kiosco.Datos.D_CajaMovimientos data = new Kiosco.Datos.D_CajaMovimientos();
            data.Transferir(CajaRegistroIdOrigen, CajaRegistroIdDestino, intUsuarioIdDestino,Pesos, DTCajasAbiertas, intOpcion, intTransferenciaDestino, false, 0);
        }

        /// <summary>
        /// Returns true when at least one CajaRegistro row for the user has FechaCierre
        /// '01/01/1900', false when none does.
        /// </summary>
        public Boolean TieneCajaUsuario(int pintUsuario)
        {
            Boolean retorna;

            retorna = false;
            
            string sql;

            sql = @"select Id from CajaRegistro
            where FechaCierre= '01/01/1900' and UsuarioId= "+ pintUsuario;

            DataTable dtDatos = objBD.GetDTLite(sql);

            DataRow[] rows;
            // A null filter selects every current row, so rows.Length is the row count; the loop
            // below only sets true once per row.
            rows = dtDatos.Select(null, null, DataViewRowState.CurrentRows);

            if (rows.Length > 0)
            {
                foreach (DataRow rw in dtDatos.Rows)
                {
                    retorna = true;
                }
            }
            return retorna;
        }

        /// <summary>
        /// Sums Importe over the Borrado = 0 movements of the user's register with FechaCierre
        /// '01/01/1900'; e.g. movements 100 and 50 plus one with Borrado set give 150.
        /// </summary>
        public Double GetSaldoCajaUsuario(int pintUsuario)
        {
            double retorna;
            string sql;

            retorna = 0;

            // SQLite's total() returns 0.0 instead of NULL when nothing matches, so Saldo is never
            // null for the conversion below; if several registers match, the scalar subquery uses
            // the first.
            sql = @"select total(Importe) as Saldo from CajaMovimientos cm
             where Borrado= 0 and CajaRegistroId= (select Id from CajaRegistro
             where FechaCierre= '01/01/1900' and UsuarioId= "+ pintUsuario +")";
            DataTable dtDatos = objBD.GetDTLite(sql);

            DataRow[] rows;
            rows = dtDatos.Select(null, null, DataViewRowState.CurrentRows);

            if (rows.Length > 0)
            {
                foreach (DataRow rw in dtDatos.Rows)
                {
                    // The aggregate yields a single row, so this assigns once.
                    retorna = Convert.ToDouble(rw["Saldo"]);
                }
            }
            return retorna;
        }
    }
}
