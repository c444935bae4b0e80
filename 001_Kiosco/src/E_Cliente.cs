/*
 * Holds one client record: contact and identity data as strings, codes and related ids as ints,
 * CreditoMaximo as a double, two bool flags and a DateTime FechaAlta. Each property is a plain get
 * and set over its private field, with no validation or conversion, so values come back exactly as
 * stored. E_Clientes lists these records.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

namespace Kiosco
{
    public class E_Cliente
    {
        /// <summary>
        /// Assigns nothing, so strings start null, ints 0, bools false and FechaAlta
        /// DateTime.MinValue until a caller fills them.
        /// </summary>
        public E_Cliente()
        {
        }

        private string mNombre;
        private string mTelefono;
        private string mDireccion;
        private string mId;
        private string mUsuario;
        private string mCuit;
        private string mTipoCliente;
        private string mProvinciaId;
        private string mLocalidadid;
        private string mEmail;
        private DateTime mFechaAlta;
        private int mCondicionIva;
        private string mRazonSocial;
        private int mListaPrecioId;
        private bool mEstado;
        private double mCreditoMaximo;
        private bool mPermiteBonificacion;
        private string mBancos;
        private string mContacto;
        private string mNumeroDeTarjeta;
        private string mDireccionDeEntrega;
        private string mDireccionDeCobro;
        private string mCodigoPostal;
        private string mIngresosBrutos;
        private string mCelular;
        private string mFax;
        private int mTipoDeNegocio;
        private int mVendedor;
        private int mCobrador;
        private int mSector;
        private int mClienteRestringido;
        private int mFormaDePago;
        private int mPlazoDeCancelacion;
        private string mObservaciones;

        public string Nombre
        {
            get { return this.mNombre; }
            set { this.mNombre = value; }
        }

        public string Telefono
        {
            get { return this.mTelefono; }
            set { this.mTelefono = value; }
        }

        public string Direccion
        {
            get { return this.mDireccion; }
            set { this.mDireccion = value; }
        }
        /// <summary>
        /// LocalidadId reads and writes mLocalidadid; only the casing differs, so a rename must
        /// keep the property and the field paired.
        /// </summary>
        public string LocalidadId
        {
            get { return this.mLocalidadid; }
            set { this.mLocalidadid = value; }
        }

        /// <summary>
        /// Id is text; matching it with an int such as E_Cobro.ClienteId needs a parse, e.g.
        /// int.Parse("15") gives 15, while non-numeric text throws FormatException.
        /// </summary>
        public string Id
        {
            get { return this.mId; }
            set { this.mId = value; }
        }

        public string ProvinciaId
        {
            get { return this.mProvinciaId; }
            set { this.mProvinciaId = value; }
        }

        /// <summary>
        /// Cuit is stored as entered, dashes and spaces included; no length or check-digit test
        /// happens here.
        /// </summary>
        public string Cuit
        {
            get { return this.mCuit; }
            set { this.mCuit = value; }
        }

        public string TipoCliente
        {
            get { return this.mTipoCliente; }
            set { this.mTipoCliente = value; }
        }

        public string Email
        {
            get { return this.mEmail; }
            set { this.mEmail = value; }
        }

        /// <summary>
        /// DateTime is a value type, so an unset FechaAlta reads DateTime.MinValue rather than
        /// null, and code testing for "not set" must compare against that.
        /// </summary>
        public DateTime FechaAlta
        {
            get { return this.mFechaAlta; }
            set { this.mFechaAlta = value; }
        }

        /// <summary>
        /// CondicionIva is an int code with no range check; E_Empresa, E_Proveedor and E_Personal
        /// also use an int CondicionIva, so values compare directly.
        /// </summary>
        public int CondicionIva
        {
            get { return this.mCondicionIva; }
            set { this.mCondicionIva = value; }
        }

        public string RazonSocial
        {
            get { return this.mRazonSocial; }
            set { this.mRazonSocial = value; }
        }

        /// <summary>
        /// ListaPrecioId is an int but E_ListaPrecio.Id is a long, so copying an id here needs an
        /// explicit cast, which in an unchecked context wraps values above int.MaxValue.
        /// </summary>
        public int ListaPrecioId
        {
            get { return this.mListaPrecioId; }
            set { this.mListaPrecioId = value; }
        }

        /// <summary>
        /// CreditoMaximo has no bounds check: 0, the default, and negative values are stored
        /// unchanged.
        /// </summary>
        public double CreditoMaximo
        {
            get { return this.mCreditoMaximo; }
            set { this.mCreditoMaximo = value; }
        }

        public bool PermiteBonificacion
        {
            get { return this.mPermiteBonificacion; }
            set { this.mPermiteBonificacion = value; }
        }

        /// <summary>
        /// Estado defaults to false, so a client built without setting it reads as false.
        /// </summary>
        public bool Estado
        {
            get { return this.mEstado; }
            set { this.mEstado = value; }
        }

        public string Bancos
        {
            get { return this.mBancos; }
            set { this.mBancos = value; }
        }

        public string Contacto
        {
            get { return this.mContacto; }
            set { this.mContacto = value; }
        }

        /// <summary>
        /// As a string, NumeroDeTarjeta keeps leading zeros and separators exactly as given; no
        /// length or digit check happens here.
        /// </summary>
        public string NumeroDeTarjeta
        {
            get { return this.mNumeroDeTarjeta; }
            set { this.mNumeroDeTarjeta = value; }
        }

        public string DireccionDeEntrega
        {
            get { return this.mDireccionDeEntrega; }
            set { this.mDireccionDeEntrega = value; }
        }

        public string DireccionDeCobro
        {
            get { return this.mDireccionDeCobro; }
            set { this.mDireccionDeCobro = value; }
        }

        public string CodigoPostal
        {
            get { return this.mCodigoPostal; }
            set { this.mCodigoPostal = value; }
        }

        public string IngresosBrutos
        {
            get { return this.mIngresosBrutos; }
            set { this.mIngresosBrutos = value; }
        }

        public string Celular
        {
            get { return this.mCelular; }
            set { this.mCelular = value; }
        }

        public string Fax
        {
            get { return this.mFax; }
            set { this.mFax = value; }
        }

        /// <summary>
        /// TipoDeNegocio, Vendedor, Cobrador, Sector, ClienteRestringido, FormaDePago and
        /// PlazoDeCancelacion are ints with no range checks, each 0 until assigned, so a stored 0
        /// cannot be told apart from unset.
        /// </summary>
        public int TipoDeNegocio
        {
            get { return this.mTipoDeNegocio; }
            set { this.mTipoDeNegocio = value; }
        }

        public int Vendedor
        {
            get { return this.mVendedor; }
            set { this.mVendedor = value; }
        }

        public int Cobrador
        {
            get { return this.mCobrador; }
            set { this.mCobrador = value; }
        }

        public int Sector
        {
            get { return this.mSector; }
            set { this.mSector = value; }
        }

        public int ClienteRestringido
        {
            get { return this.mClienteRestringido; }
            set { this.mClienteRestringido = value; }
        }

        public int FormaDePago
        {
            get { return this.mFormaDePago; }
            set { this.mFormaDePago = value; }
        }

        public int PlazoDeCancelacion
        {
            get { return this.mPlazoDeCancelacion; }
            set { this.mPlazoDeCancelacion = value; }
        }

        public string Observaciones
        {
            get { return this.mObservaciones; }
            set { this.mObservaciones = value; }
        }
    }
}
