/*
 * Holds a record with a Nombre string and a long Id, plain get and set properties that read null
 * and 0 until set; E_Personal.EspecialidadId is an int, so copying this Id there needs a cast.
 */
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

namespace Kiosco
{
    public class E_Especialidad
    {
        #region "Propiedades"
        private string mNombre;
        private long mId;

        public string Nombre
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
        public E_Especialidad()
        {
        }
        #endregion
    }
}
