/*
 * Holds a record with a long Id, text Nombre and Abreviacion, a double Bonificacion and bool
 * DescuentoVisible and Activo, each a plain get and set; E_ListaPrecios lists them.
 */
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

namespace Kiosco
{
    public class E_ListaPrecio
    {
        #region "Propiedades"
        private long mId;
        private string mNombre;
        private string mAbreviacion;
        private bool mDescuentoVisible;
        private bool mActivo;
        private double mBonificacion;
        
        /// <summary>
        /// Id is a long while E_Cliente.ListaPrecioId is an int, so an id above int.MaxValue cannot
        /// be carried there without loss.
        /// </summary>
        public long Id
        {
            get { return this.mId; }
            set { this.mId = value; }
        }

        /// <summary>
        /// Bonificacion has no range check, so its scale, for example 10 versus 0.10, is fixed by
        /// callers.
        /// </summary>
        public double Bonificacion
        {
            get { return this.mBonificacion; }
            set { this.mBonificacion = value; }
        }


        public string Nombre
        {
            get { return this.mNombre; }
            set { this.mNombre = value; }
        }

        public string Abreviacion
        {
            get { return this.mAbreviacion; }
            set { this.mAbreviacion = value; }
        }

        public bool DescuentoVisible
        {
            get { return this.mDescuentoVisible; }
            set { this.mDescuentoVisible = value; }
        }

        /// <summary>
        /// Activo is a bool here but an int in E_Articulo, so the two cannot be compared directly.
        /// </summary>
        public bool Activo
        {
            get { return this.mActivo; }
            set { this.mActivo = value; }
        }
        #endregion
        #region "Metodos"

        public E_ListaPrecio()
        {
        }

        #endregion
    }
}
