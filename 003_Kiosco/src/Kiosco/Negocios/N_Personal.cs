/*
 * Passes personnel entities between callers and D_Personal, creating a fresh adapter on each call,
 * and reads personnel ids straight from the database for setPersonalId.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Kiosco.Datos;
using Selnelio.Entidades;

namespace Kiosco.Negocios
{
    public class N_Personal
    {
        private D_Manager objBD = new D_Manager();
        public E_Personales GetFirst()
        {
            D_Personal adapter = new D_Personal();
            return adapter.GetFirst();
        }

        public E_Personales GetOne(decimal id)
        {
            D_Personal adapter = new D_Personal();
            return adapter.GetOne(id);
        }

        public int Add(E_Personal item)
        {
            try
            {
                D_Personal adapter = new D_Personal();
                return adapter.Add(item);
            }
            finally
            {
            }
        }

        public void Update(E_Personal item)
        {
            try
            {
                D_Personal adapter = new D_Personal();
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
                D_Personal adapter = new D_Personal();
                adapter.Delete(id);
            }
            finally
            {
            }
        }
        /// <summary>
        /// Reads every id and keeps the one from the last row, in the order the query returns them
        /// since it has no ORDER BY; ids 1, 2 and 5 returned in that order give 5, and an empty
        /// table gives 0.
        /// </summary>
        public int setPersonalId()
        {
            string sql;
            int intId = 0;
            sql = "select id from Personal";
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
