/*
 * Holds one row with a decimal Id and CompraId, a long ArticuloId, an int Cantidad and Iva, and
 * double Costo and Precio, each a plain get and set. CompraId and ArticuloId share the types of
 * E_Compra.Id and E_Articulo.Id, so those ids copy in without conversion.
 */
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

namespace Kiosco
{
    public class E_ComprasRenglon
    {
        #region "Propiedades"
        private decimal mId;
        private decimal mCompraId;
        private long mArticuloId;
        private int mCantidad;
        private int mIva;
        private double mCosto;
        private double mPrecio;

        public decimal Id
        {
            get { return this.mId; }
            set { this.mId = value; }
        }

        public double Precio
        {
            get { return this.mPrecio; }
            set { this.mPrecio = value; }
        }

        /// <summary>
        /// An int Cantidad times a double Costo gives a double, e.g. 3 * 1.5 = 4.5; nothing here
        /// stores that product.
        /// </summary>
        public int Cantidad
        {
            get { return this.mCantidad; }
            set { this.mCantidad = value; }
        }

        public decimal CompraId
        {
            get { return this.mCompraId; }
            set { this.mCompraId = value; }
        }

        public long ArticuloId
        {
            get { return this.mArticuloId; }
            set { this.mArticuloId = value; }
        }

        public double Costo
        {
            get { return this.mCosto; }
            set { this.mCosto = value; }
        }

        /// <summary>
        /// Iva is an int here while E_Articulo.Iva is a bool, so copying between them needs an
        /// explicit mapping.
        /// </summary>
        public int Iva
        {
            get { return this.mIva; }
            set { this.mIva = value; }
        }
        #endregion

        #region "Metodos"

        public E_ComprasRenglon()
        {
        }
        #endregion
    }

}
