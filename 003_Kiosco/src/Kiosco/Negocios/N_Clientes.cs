/*
 * Business-layer access to clients: two methods read through the shared D_Manager (the configured
 * final-consumer id and one client's sale data), and the rest forward to a new D_Clientes per
 * call.
 */
using System;
using Kiosco.Datos;
using System.Data;
using System.Text;
using System.Data.SqlClient;

namespace Kiosco.Negocios
{
    public class N_CLientes
    {
        D_Manager objBD = new D_Manager();
        /// <summary>
        /// Reads ConsumidorFinalId from the variables table and returns it; nothing is written.
        /// With several rows the last one wins, and with none the result is 0.
        /// </summary>
        public int SetConsumidoFinal()
        {
            String sql;
            int iRet = 0;
            sql = @"select ConsumidorFinalId from variables";
            DataTable dt = objBD.GetDTLite(sql);

            DataRow[] rows;
            rows = dt.Select(null, null, DataViewRowState.CurrentRows);

            if (rows.Length > 0)
            {
                foreach (DataRow rw in dt.Rows)
                {
                    iRet = Convert.ToInt32(rw["ConsumidorFinalId"]);
                }
            }
            return iRet;
        }

        /// <summary>
        /// Returns the columns a sale needs for one client id, with id aliased as Clienteid and
        /// Domicilio as Direccion; an unknown id gives an empty table.
        /// </summary>
        public DataTable GetForVenta(long ClienteId)
        {
            StringBuilder sbSql = new StringBuilder();
            sbSql.Append("SELECT c.id as Clienteid, c.nombrecomercial,  c.estado,");
            sbSql.Append("c.creditomaximo, c.listaprecioid, c.condicioniva,");
            sbSql.Append("c.ProvinciaId, c.LocalidadId,");
            sbSql.Append("c.permitebonificacion,c.Cuit, c.Domicilio as Direccion, c.RazonSocial ");
            sbSql.Append("FROM clientes c ");
            sbSql.Append("WHERE c.id = " + ClienteId);
            return objBD.GetDTLite(sbSql.ToString());
        }
        #region Métodos para la tabla Clientes
        public E_Clientes GetFirst()
        {
            // The catch rethrows with throw;, so the exception reaches the caller unchanged with
            // its original stack.
            try
            {
                Kiosco.Datos.D_Clientes data = new Kiosco.Datos.D_Clientes();
                return data.GetFirst();
            }
            catch(Exception)
            {
                throw;
            }
        }
        public E_Clientes GetOne(decimal id)
        {
            Kiosco.Datos.D_Clientes data = new Kiosco.Datos.D_Clientes();
            return data.GetOne(id);
        }
        /// <summary>
        /// Returns the int D_Clientes.Add yields; the finally only drops the local reference,
        /// whether or not Add throws.
        /// </summary>
        public int Add(E_Cliente item)
        {
            Kiosco.Datos.D_Clientes data = null;
            try
            {
                data = new Kiosco.Datos.D_Clientes();
                return data.Add(item);
            }
            finally
            {
                data = null;
            }
        }
        public void Update(E_Cliente item)
        {
            Kiosco.Datos.D_Clientes data = null;
            try
            {
                data = new Kiosco.Datos.D_Clientes();
                data.Update(item);
            }
            finally
            {
                data = null;
            }
        }
        public void Delete(int id)
        {
            Kiosco.Datos.D_Clientes data = null;
            try
            {
                data = new Kiosco.Datos.D_Clientes();
                data.Delete(id);
            }
            finally
            {
                data = null;
            }
        }
        #endregion
    }
}
