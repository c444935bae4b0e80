/*
 * A List<E_Turno> adding only a constructor, so order, duplicates and nulls follow List rules.
 */
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

namespace Kiosco
{
    public class E_Turnos : List<E_Turno>
    {
        public E_Turnos()
        {
        }
    }
}
