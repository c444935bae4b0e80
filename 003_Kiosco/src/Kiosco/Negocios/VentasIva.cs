/*
 * Builds and reads a sales VAT book in the VentasIva table through D_Manager. Generar clears one
 * month's rows and refills them from Ventaspedidos joined with comprobantesdocumentos and
 * clientes. ExistePeriodo tells whether a month has rows, and GetPeriodo reads a month or a year.
 * Each method turns the period into a half-open range, from midnight on the first day up to the
 * next month or year.
 */
using System;
using System.Data;
using Kiosco.Datos;


namespace Kiosco.Negocios
{
    public class VentasIva
    {
        D_Manager objBD = new D_Manager();
        /// <summary>
        /// Shared by GetPeriodo and ExistePeriodo; each call overwrites it with its own query.
        /// </summary>
        string sql = "";

        /// <summary>
        /// Returns the VentasIva rows of the month of Periodo when blnMes is true, otherwise of its
        /// calendar year, ordered by fecha and then clienteid.
        /// </summary>
        public DataTable GetPeriodo(DateTime Periodo, bool blnMes,int lngclienteId)
        {
            DateTime FechaD;
            DateTime FechaH;

          
                // Substring(3) expects ToString to start with a two-digit day and a separator, so
                // prefixing 01/ yields the first of that month. For example, a period on the 15th
                // of March gives FechaD as the 1st of March and FechaH as the 1st of April.
                if (blnMes == true)
                {
                    FechaD = Convert.ToDateTime("01/" + Periodo.ToString().Substring(3));
                    FechaH = FechaD.AddMonths(1);
                }
                else
                {
                    FechaD = Convert.ToDateTime("01/01/" + Periodo.Year.ToString());
                    FechaH = FechaD.AddYears(1);
                }
                //Desde - Hasta
               
                sql = "Select * from VentasIva where Fecha >='" + FechaD.ToString("yyyy-MM-dd' 00:00:00'") + "' and Fecha < '" + FechaH.ToString("yyyy-MM-dd' 00:00:00'") + "'  order by fecha, clienteid";
            
                // The upper bound uses <, so midnight on FechaH falls in the next period.
                return objBD.GetDTLite(sql);
            
        }

        public bool ExistePeriodo(DateTime Periodo)
        {
            //Desde - Hasta
            DateTime FechaD = Convert.ToDateTime("01/" + Periodo.ToString().Substring(3));
            DateTime FechaH = FechaD.AddMonths(1);

            sql = "Select count(*) from VentasIva where Fecha >='" + FechaD.ToString("yyyy-MM-dd' 00:00:00'") + "' and Fecha < '" + FechaH.ToString("yyyy-MM-dd' 00:00:00'") + "'";
        

            DataRow[] dr = objBD.GetDTLite(sql).Select();
            // An empty result or a zero count both give false.
            if (dr.Length > 0 && Convert.ToInt32(dr[0][0]) > 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Rebuilds the VentasIva rows for the month of Periodo.
        /// </summary>
        public void Generar(DateTime Periodo)
        {
            DateTime FechaD;
            DateTime FechaH;
            string strSql= "";
          
            string ssFechaIni = "";
            string ssFechaFin ="";

            //Desde - Hasta
            FechaD = Convert.ToDateTime("01/" + Periodo.ToString().Substring(3));
            FechaH = FechaD.AddMonths(1);
           
            
             // Splitting the dd/MM/yyyy text and reordering the parts gives the same yyyy-MM-dd
             // 00:00:00 literal as the other queries.
             string[] partesDesde = FechaD.ToString("dd/MM/yyyy").Split('/');
            string[] partesHasta = FechaH.ToString("dd/MM/yyyy").Split('/');

            ssFechaIni = "'" + partesDesde[2] + "-" + partesDesde[1] + "-" + partesDesde[0] + " 00:00:00'";
            ssFechaFin = "'" + partesHasta[2] + "-" + partesHasta[1] + "-" + partesHasta[0] + " 00:00:00'";

       
            // Deleting first lets Generar run again for the same month without duplicating rows.
            strSql = "Delete from VentasIva where Fecha >= " + ssFechaIni + " and Fecha < " + ssFechaFin + " ";
            objBD.SQLExecuteLite(strSql);
            
            
            // Copies the month's sales documents except type 3, one row per document, with the
            // document's name in cpbte and its form in tipo, as ComprasIva does.
            strSql = "INSERT INTO Ventasiva  (fecha,num_cpbte,cpbte,tipo,clienteid,cuit,neto,iva,iva_recar,concnograv,op_exen,percepcion,deb_fiscal,total)\r\n            SELECT \r\n            fechacomprobante as fecha ,\r\n            c.numero as num_cpbte,\r\n            cd.nombre,\r\n            c.formulario,\r\n            \r\n            p.id,\r\n            p.cuit,\r\n            c.montogravado as neto,\r\n            montoivainscripto as iva,\r\n            0 as iva_recar,\r\n            0 as concnograv,\r\n            montoexento as op_exen,\r\n            0 as percepcion,\r\n            montogravado as deb_fiscal,\r\n            round(c.total,2) as total\r\n            FROM Ventaspedidos c\r\n            inner join comprobantesdocumentos cd on cd.id=c.comprobantetipo\r\n            inner join clientes p on p.id=c.clienteid \r\n            where fechacomprobante >= " + ssFechaIni + " and fechacomprobante < " + ssFechaFin + " and comprobantetipo<> 3 group by c.id";
            // Rows inserted here use the same half-open range that the delete just cleared.
            objBD.SQLExecuteLite(strSql);
        }

    }
}
