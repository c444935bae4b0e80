/*
 * Holds a record with a long Id and a Nombre typed double, so Nombre carries a number, not text;
 * both are plain get and set, read 0 until set, and E_TipoIvas lists them.
 */
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

namespace Kiosco
{
    public class E_TipoIva
    {
        #region "Propiedades"
        private double mNombre;
        private long mId;

        public double Nombre
        {
            get { return this.mNombre; }
            set { this.mNombre = value; }
        }

        public long Id
        {
            get { return this.mId; }
            set { this.mId = value; }
        }
        #endregion
        #region "Metodos"
        public E_TipoIva()
        {
        }
        #endregion
    }
}
