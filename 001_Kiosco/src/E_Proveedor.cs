/*
 * Holds a record with a long Id, an int CondicionIva and eight text fields, each a plain get and
 * set that reads null or 0 until set; E_Proveedores lists them.
 */
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

namespace Kiosco
{
    public class E_Proveedor
    {
        #region "Propiedades"
        private string mNombre;
        private long mId;
        private string mNombreComercial;
        private string mRazonSocial;
        private string mCuit;
        private string mDomicilio;
        private string mTelefono;
        private string mEmail;
        private string mObservaciones;
        private int mCondicionIva;
        /// <summary>
        /// CondicionIva is an int code with no range check, comparable directly with the same int
        /// field in E_Cliente, E_Empresa and E_Personal.
        /// </summary>
        public int CondicionIva
        {
            get { return this.mCondicionIva; }
            set { this.mCondicionIva = value; }
        }

        public string Email
        {
            get { return this.mEmail; }
            set { this.mEmail = value; }
        }

        public string Observaciones
        {
            get { return this.mObservaciones; }
            set { this.mObservaciones = value; }
        }
        public string Nombre
        {
            get { return this.mNombre; }
            set { this.mNombre = value; }
        }

        public string NombreComercial
        {
            get { return this.mNombreComercial; }
            set { this.mNombreComercial = value; }
        }

        public string RazonSocial
        {
            get { return this.mRazonSocial; }
            set { this.mRazonSocial = value; }
        }

        /// <summary>
        /// Cuit is kept exactly as given, dashes and spaces included; nothing checks its length or
        /// digits.
        /// </summary>
        public string Cuit
        {
            get { return this.mCuit; }
            set { this.mCuit = value; }
        }

        public string Domicilio
        {
            get { return this.mDomicilio; }
            set { this.mDomicilio = value; }
        }

        public string Telefono
        {
            get { return this.mTelefono; }
            set { this.mTelefono = value; }
        }

        /// <summary>
        /// Id is a long, while E_Articulo.ProveedorId and E_Compra.ProveedorId are ints, so copying
        /// this Id into them needs an explicit cast that wraps in an unchecked context once it
        /// exceeds int.MaxValue.
        /// </summary>
        public long Id
        {
            get { return this.mId; }
            set { this.mId = value; }
        }
        #endregion

        #region "Metodos"
        public E_Proveedor()
        {
        }
        #endregion
    }
}
