/*
 * Keeps a monthly purchase VAT book in the ComprasIva table of the local database through
 * D_Manager. Generar rebuilds one month from the compras table, ExistePeriodo reports whether a
 * month already has rows, and GetPeriodo reads back a month or a whole year. All three bound the
 * period as a half-open range, from the first day at midnight up to but not including the first
 * day of the next period, written as text that sorts like a date.
 */
using System;
using System.Data;
using Kiosco.Datos;

namespace Kiosco.Negocios
{
    public class ComprasIva
    {
        /// <summary>
        /// objBD and sql are shared by every method of one instance, and each call overwrites sql
        /// before running it.
        /// </summary>
        private D_Manager objBD = new D_Manager();
        private string sql = "";

        public DataTable GetPeriodo(DateTime Periodo, bool blnMes, int lngProveedorId)
        {
            DateTime FechaD;
            DateTime FechaH;
            // When blnMes is true the range is the calendar month of Periodo, otherwise its
            // calendar year; either way FechaH is excluded.
            if (blnMes)
            {
                // Replaces the day in Periodo's default text with 01, which relies on that text
                // starting with a two-character day and a separator, as in dd/MM/yyyy.
                FechaD = Convert.ToDateTime("01/" + Periodo.ToString().Substring(3));
                FechaH = FechaD.AddMonths(1);
            }
            else
            {
                FechaD = Convert.ToDateTime("01/01/" + Periodo.Year.ToString());
                FechaH = FechaD.AddYears(1);
            }


            // Both bounds are written as 'yyyy-MM-dd 00:00:00', the text Generar stores and
            // compares.
            sql = "Select * from ComprasIva where Fecha >='" + FechaD.ToString("yyyy-MM-dd' 00:00:00'") +
                   "' and Fecha < '" + FechaH.ToString("yyyy-MM-dd' 00:00:00'") + "'  order by fecha, proveedorid";
         
            return objBD.GetDTLite(sql);
            
        }

        public bool ExistePeriodo(DateTime Periodo)
        {
        
            DateTime FechaD;
            FechaD = Convert.ToDateTime("01/" + Periodo.ToString().Substring(3));
            DateTime FechaH = FechaD.AddMonths(1);

            sql = "Select count(*) from ComprasIva where Fecha >='" + FechaD.ToString("yyyy-MM-dd' 00:00:00'") +
                   "' and Fecha < '" + FechaH.ToString("yyyy-MM-dd' 00:00:00'") + "'";

             DataRow[] dr = objBD.GetDTLite(sql).Select() ;
            // An empty result and a count of zero both return false.
            if (dr.Length > 0 && Convert.ToInt64(dr[0][0]) > 0)
            { 
               return true;
            }
            else
            {
                return false;
            }
                
            
        }

        public void Generar(DateTime Periodo)
        {
            DateTime FechaD;
            DateTime FechaH;
            string strSql="";
            string ssFechaIni="";
            string ssFechaFin = "";

            // Uses the same first-of-month rule as GetPeriodo, so the rows it writes fall in the
            // range that GetPeriodo and ExistePeriodo later read.
            FechaD = Convert.ToDateTime("01/" + Periodo.ToString().Substring(3));
            FechaH = FechaD.AddMonths(1);
            
            // Dates are rebuilt as yyyy-MM-dd 00:00:00 literals so that text comparison against
            // stored dates orders correctly, as GetPeriodo and ExistePeriodo compare them.
            string[] partesDesde = FechaD.ToString("dd/MM/yyyy").Split('/');
            string[] partesHasta = FechaH.ToString("dd/MM/yyyy").Split('/');
            ssFechaIni = "'"+partesDesde[2]+"-"+partesDesde[1]+"-"+partesDesde[0]+" 00:00:00'";
            ssFechaFin = "'" + partesHasta[2] + "-" + partesHasta[1] + "-" + partesHasta[0] + " 00:00:00'";

            // Eliminar periodo existente
               strSql = "Delete from ComprasIva where Fecha >= " + ssFechaIni + " and Fecha < " + ssFechaFin + " ";
            // Deleting before inserting means running Generar again for the same month replaces
            // its rows instead of duplicating them.
            objBD.SQLExecuteLite(strSql);

            // One row per purchase document; document type 3 is left out.
            strSql = @"INSERT INTO Comprasiva  (fecha,cpbte,tipo,num_cpbte,proveedorid,cuit,neto,iva,iva_recar,concnograv,op_exen,percepcion,cred_fisca,total)
            SELECT 
            fechacomprobante as fecha ,
            cd.nombre,
            c.formulario,
            c.numero as num_cpbte,
            p.id,
            p.cuit,
            c.montogravado as neto,
            montoivainscripto as iva,
            0 as iva_recar,
            montonogravado,
            montoexento as op_exen,
            percingbrutos as percepcion,
            montogravado as cred_fisca,
            round(c.total,2) as total
            FROM compras c
            inner join comprobantesdocumentos cd on cd.id=c.comprobantetipo
            inner join proveedores p on p.id=c.proveedorid 
            where fechacomprobante >= " + ssFechaIni + " and fechacomprobante < " + ssFechaFin + " and comprobantetipo<> 3 group by c.id";
            // Inner joins leave out purchases with no matching document type or supplier, and
            // group by c.id collapses any repeated join rows to one per purchase.
            objBD.SQLExecuteLite(strSql);
        }
    }
}
