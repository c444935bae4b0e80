/*
 * A List<E_Caja> with no added members; it keeps insertion order and allows duplicates and nulls.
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
    public class E_Cajas:List<E_Caja>
    {
        public E_Cajas()
        {
        }
    }
}
