/*
 * A List<E_Compra> with no added members; order, duplicates and nulls follow List rules.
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
    public class E_Compras:List<E_Compra>
    {
        public E_Compras()
        {
        }
    }
}
