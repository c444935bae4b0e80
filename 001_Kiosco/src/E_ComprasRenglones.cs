/*
 * A List<E_ComprasRenglon> with only a constructor; order, duplicates and nulls follow List rules.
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
    public class E_ComprasRenglones:List<E_ComprasRenglon>
    {
        public E_ComprasRenglones()
        {
        }
    }
}
