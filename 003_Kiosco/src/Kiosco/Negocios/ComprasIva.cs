using System;
using System.Data;
using Kiosco.Datos;

namespace Kiosco.Negocios
{
    public class ComprasIva
    {
        private D_Manager objBD = new D_Manager();
        private string sql = "";

        public DataTable GetPeriodo(DateTime Periodo, bool blnMes, int lngProveedorId)
        {
            DateTime dtP;
            DateTime dtPP;
            if (blnMes)
            {
                // Takes the text after the first three characters of the culture-formatted date,
                // so this only yields the first of the month when the current culture formats
                // dates day first with two-digit days.
                dtP = Convert.ToDateTime("01/" + Periodo.ToString().Substring(3));
                dtPP = dtP.AddMonths(1);
            }
            else
            {
                dtP = Convert.ToDateTime("01/01/" + Periodo.Year.ToString());
                dtPP = dtP.AddYears(1);
            }


            // Both bounds are written as 'yyyy-MM-dd 00:00:00', the text Generar stores and
            // compares.
            sql = "Select * from ComprasIva where Fecha >='" + dtP.ToString("yyyy-MM-dd' 00:00:00'") +
                   "' and Fecha < '" + dtPP.ToString("yyyy-MM-dd' 00:00:00'") + "'  order by fecha, proveedorid";
         
            return objBD.GetDTLite(sql);
            
        }

        public bool ExistePeriodo(DateTime Periodo)
        {
        
            DateTime dtP;
            dtP = Convert.ToDateTime("01/" + Periodo.ToString().Substring(3));
            DateTime dtPP = dtP.AddMonths(1);

            sql = "Select count(*) from ComprasIva where Fecha >='" + dtP.ToString("yyyy-MM-dd' 00:00:00'") +
                   "' and Fecha < '" + dtPP.ToString("yyyy-MM-dd' 00:00:00'") + "'";

             // The count arrives as one row with one column; an empty result is treated as no
             // period.
             DataRow[] dr = objBD.GetDTLite(sql).Select() ;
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
            DateTime dtP;
            DateTime dtPP;
            string tr="";
            string tdes="";
            string tdesh = "";

            dtP = Convert.ToDateTime("01/" + Periodo.ToString().Substring(3));
            dtPP = dtP.AddMonths(1);
            
            // Dates are rebuilt as yyyy-MM-dd 00:00:00 literals so that text comparison against
            // stored dates orders correctly, as GetPeriodo and ExistePeriodo compare them.
            string[] tp = dtP.ToString("dd/MM/yyyy").Split('/');
            string[] tpp = dtPP.ToString("dd/MM/yyyy").Split('/');
            tdes = "'"+tp[2]+"-"+tp[1]+"-"+tp[0]+" 00:00:00'";
            tdesh = "'" + tpp[2] + "-" + tpp[1] + "-" + tpp[0] + " 00:00:00'";

            // Eliminar periodo existente
               tr = "Delete from ComprasIva where Fecha >= " + tdes + " and Fecha < " + tdesh + " ";
            // The month is deleted first, so running Generar again replaces the period instead of
            // duplicating its rows.
            objBD.SQLExecuteLite(tr);

            // One row per purchase document; document type 3 is left out.
            tr = @"INSERT INTO Comprasiva  (fecha,cpbte,tipo,num_cpbte,proveedorid,cuit,neto,iva,iva_recar,concnograv,op_exen,percepcion,cred_fisca,total)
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
            where fechacomprobante >= " + tdes + " and fechacomprobante < " + tdesh + " and comprobantetipo<> 3 group by c.id";
            objBD.SQLExecuteLite(tr);
        }
    }
}
