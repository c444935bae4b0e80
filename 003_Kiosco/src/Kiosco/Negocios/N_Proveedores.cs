/*
 * Passes supplier entities between callers and D_Proveedores, creating a fresh adapter on each
 * call, and reads supplier ids straight from the database for setProveedorId.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Kiosco.Datos;
using Selnelio.Entidades;

namespace Kiosco.Negocios
{
    public class N_Proveedores
    {
        /// <summary>
        /// Used only by setProveedorId.
        /// </summary>
        private D_Manager objBD = new D_Manager();



        public E_Proveedores GetAll()
        {
            D_Proveedores adapter = new D_Proveedores();
            return adapter.GetAll();
        }

        public E_Proveedores GetFirst()
        {
            D_Proveedores adapter = new D_Proveedores();
            return adapter.GetFirst();
        }

        public E_Proveedores GetOne(decimal id)
        {
            D_Proveedores adapter = new D_Proveedores();
            return adapter.GetOne(id);
        }

        public int Add(E_Proveedor item)
        {
            try
            {
                D_Proveedores adapter = new D_Proveedores();
                return adapter.Add(item);
            }
            finally
            {
            }
        }

        public void Update(E_Proveedor item)
        {
            try
            {
                D_Proveedores adapter = new D_Proveedores();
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
                D_Proveedores adapter = new D_Proveedores();
                adapter.Delete(id);
            }
            finally
            {
            }
        }
        /// <summary>
        /// Reads every id and keeps the one from the last row, in the order the query returns them
        /// since it has no ORDER BY; ids 4, 9 and 12 returned in that order give 12, and an empty
        /// table gives 0.
        /// </summary>
        public int setProveedorId()
        {
            string sql;
            int intId = 0;
            sql = "select id from proveedores";
            DataTable dtta = objBD.GetDTLite(sql);
            DataRow[] row = dtta.Select(null, null, System.Data.DataViewRowState.CurrentRows);

            if (row.Length > 0)
            {
                foreach (DataRow dr in dtta.Rows)
                {
                    intId = Convert.ToInt32(dr["id"]);
                }
            }
            return intId;
        }
    }
}
