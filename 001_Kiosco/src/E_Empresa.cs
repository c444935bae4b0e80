/*
 * Holds one record of company data and settings: contact and identity data as strings, many ints,
 * several doubles, six long values and a DateTime FechaAlta. Each property is a plain get and set
 * over its own private field, with no validation, defaults or cross-checks, so values come back
 * exactly as stored and any relation between them is kept by callers. E_Empresas lists these
 * records.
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
    public class E_Empresa
    {
        #region "Propiedades"
        private string mFantasia;
        private string mTelefono;
        private string mDireccion;
        private string mId;
        private string mUsuario;
        private string mCuit;
        private string mWeb;
        private string mProvincia;
        private string mLocalidad;
        private string mEmail;
        private DateTime mFechaAlta;
        private int mCondicionIva;
        private string mRazonSocial;
        private string mPuntoVenta;
        /// <summary>
        /// Novedades and Ofertas sit above their backing fields mnovedades and mofertas; C# lets
        /// members use fields declared later in the class, so this order has no effect.
        /// </summary>
        public string Novedades
        {
            get { return this.mnovedades; }
            set { this.mnovedades = value; }
        }
        public string Ofertas
        {
            get { return this.mofertas; }
            set { this.mofertas = value; }
        }
        private string mContacto;
        private string mCodigoPostal;
        private string mIngresosBrutos;
        /// <summary>
        /// mFA through mNCC are private longs that only their matching properties read or write.
        /// </summary>
        private long mFA;
        private long mFB;
        private long mFC;
        private long mNCA;
        private long mNCB;
        private long mNCC;
        private int mTipoMenu;
        private string mDeposito;
        private string mofertas;
        private string mnovedades;
        private double mDto1;
        private double mDto2;
        private double mRentabilidadGral;
        private double mRentabilidadGral2;
        private double mIVA;
        private double mMostrarRentabilidad2;
        private int mMostrarPDto1;
        private int mMostrarPDto2;
        private int mMostrarDtoxMarca;
        private int mMPcIva;
        private int mMPPcIva;
        private int mMPPsIva;
        private int mMSPico;
        private int mMSMDP;
        private int mMPP;
        private int mMPMDP;
        private int mEnviarPedidoPico;
        private int mEnviarPedidoMDP;
        private string mComienceCon;
        private string mPreciodto;
        private string mPreciocompraiva;
        private string mPrecioventa;
        private string mPrecioventaiva;
        private string mPrecioventaiva2;
        private string mPass;
        /// <summary>
        /// Assigns nothing: strings start null, numbers 0 and FechaAlta DateTime.MinValue until a
        /// caller sets them.
        /// </summary>
        public E_Empresa()
        {
        }

        /// <summary>
        /// ComienceCon is plain text with no check on length or content.
        /// </summary>
        public string ComienceCon
        {
            get { return this.mComienceCon; }
            set { this.mComienceCon = value; }
        }

        /// <summary>
        /// Preciodto and the Precio* strings below hold text, not numbers; numeric use needs
        /// parsing, and double.Parse follows the current culture, so "1,5" and "1.5" can read
        /// differently.
        /// </summary>
        public string Preciodto
        {
            get { return this.mPreciodto; }
            set { this.mPreciodto = value; }
        }
        public string Preciocompraiva
        {
            get { return this.mPreciocompraiva; }
            set { this.mPreciocompraiva = value; }
        }
        public string Precioventa
        {
            get { return this.mPrecioventa; }
            set { this.mPrecioventa = value; }
        }
        public string Precioventaiva
        {
            get { return this.mPrecioventaiva; }
            set { this.mPrecioventaiva = value; }
        }
        public string Precioventaiva2
        {
            get { return this.mPrecioventaiva2; }
            set { this.mPrecioventaiva2 = value; }
        }
        public string Pass
        {
            get { return this.mPass; }
            set { this.mPass = value; }
        }

        /// <summary>
        /// EnviarPedidoPico and EnviarPedidoMDP are ints, so nothing limits them to 0 or 1; each
        /// reads 0 until set.
        /// </summary>
        public int EnviarPedidoPico
        {
            get { return this.mEnviarPedidoPico; }
            set { this.mEnviarPedidoPico = value; }
        }
        public int EnviarPedidoMDP
        {
            get { return this.mEnviarPedidoMDP; }
            set { this.mEnviarPedidoMDP = value; }
        }
        /// <summary>
        /// TipoMenu is an int code with no range check.
        /// </summary>
        public int TipoMenu
        {
            get { return this.mTipoMenu; }
            set { this.mTipoMenu = value; }
        }
        /// <summary>
        /// MostrarRentabilidad2 is a double while MostrarPDto1, MostrarPDto2 and MostrarDtoxMarca
        /// are ints; an int compared with it widens to double, so 1 equals 1.0.
        /// </summary>
        public double MostrarRentabilidad2
        {
            get { return this.mMostrarRentabilidad2; }
            set { this.mMostrarRentabilidad2 = value; }
        }
        /// <summary>
        /// Dto1, Dto2, RentabilidadGral, RentabilidadGral2 and IVA are doubles with no unit or
        /// range check, so whether a rate is written as 21 or 0.21 is left to callers.
        /// </summary>
        public double Dto1
        {
            get { return this.mDto1; }
            set { this.mDto1 = value; }
        }
        public double Dto2
        {
            get { return this.mDto2; }
            set { this.mDto2 = value; }
        }
        public double RentabilidadGral
        {
            get { return this.mRentabilidadGral; }
            set { this.mRentabilidadGral = value; }
        }
        public double RentabilidadGral2
        {
            get { return this.mRentabilidadGral2; }
            set { this.mRentabilidadGral2 = value; }
        }
        public double IVA
        {
            get { return this.mIVA; }
            set { this.mIVA = value; }
        }
        public int MostrarPDto1
        {
            get { return this.mMostrarPDto1; }
            set { this.mMostrarPDto1 = value; }
        }
        public int MostrarPDto2
        {
            get { return this.mMostrarPDto2; }
            set { this.mMostrarPDto2 = value; }
        }
        public int MostrarDtoxMarca
        {
            get { return this.mMostrarDtoxMarca; }
            set { this.mMostrarDtoxMarca = value; }
        }
        /// <summary>
        /// MPcIva, MPPcIva, MPPsIva, MSPico, MSMDP, MPP and MPMDP are ints with no range check,
        /// each 0 until set.
        /// </summary>
        public int MPcIva
        {
            get { return this.mMPcIva; }
            set { this.mMPcIva = value; }
        }
        public int MPPcIva
        {
            get { return this.mMPPcIva; }
            set { this.mMPPcIva = value; }
        }
        public int MPPsIva
        {
            get { return this.mMPPsIva; }
            set { this.mMPPsIva = value; }
        }
        public int MSPico
        {
            get { return this.mMSPico; }
            set { this.mMSPico = value; }
        }
        public int MSMDP
        {
            get { return this.mMSMDP; }
            set { this.mMSMDP = value; }
        }
        public int MPP
        {
            get { return this.mMPP; }
            set { this.mMPP = value; }
        }
        public int MPMDP
        {
            get { return this.mMPMDP; }
            set { this.mMPMDP = value; }
        }
        /// <summary>
        /// Deposito is plain text with no check on its content.
        /// </summary>
        public string Deposito
        {
            get { return this.mDeposito; }
            set { this.mDeposito = value; }
        }
        /// <summary>
        /// FA, FB, FC, NCA, NCB and NCC are longs; nothing in this class changes them after
        /// assignment, so any increment is done by callers.
        /// </summary>
        public long FA
        {
            get { return this.mFA; }
            set { this.mFA = value; }
        }
        public long FB
        {
            get { return this.mFB; }
            set { this.mFB = value; }
        }
        public long FC
        {
            get { return this.mFC; }
            set { this.mFC = value; }
        }

        public long NCA
        {
            get { return this.mNCA; }
            set { this.mNCA = value; }
        }

        public long NCB
        {
            get { return this.mNCB; }
            set { this.mNCB = value; }
        }

        public long NCC
        {
            get { return this.mNCC; }
            set { this.mNCC = value; }
        }
        public string Fantasia
        {
            get { return this.mFantasia; }
            set { this.mFantasia = value; }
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

        public string Localidad
        {
            get { return this.mLocalidad; }
            set { this.mLocalidad = value; }
        }

        /// <summary>
        /// Id is a string here, unlike the numeric ids of E_Articulo or E_Proveedor, so it compares
        /// as text.
        /// </summary>
        public string Id
        {
            get { return this.mId; }
            set { this.mId = value; }
        }

        public string Provincia
        {
            get { return this.mProvincia; }
            set { this.mProvincia = value; }
        }

        /// <summary>
        /// Cuit is kept as entered; no length or check-digit test happens here.
        /// </summary>
        public string Cuit
        {
            get { return this.mCuit; }
            set { this.mCuit = value; }
        }

        public string Web
        {
            get { return this.mWeb; }
            set { this.mWeb = value; }
        }

        public string Email
        {
            get { return this.mEmail; }
            set { this.mEmail = value; }
        }

        /// <summary>
        /// An unset FechaAlta reads DateTime.MinValue, since DateTime cannot be null.
        /// </summary>
        public DateTime FechaAlta
        {
            get { return this.mFechaAlta; }
            set { this.mFechaAlta = value; }
        }

        /// <summary>
        /// CondicionIva uses the same int type as in E_Cliente, E_Proveedor and E_Personal, so
        /// values compare directly.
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
        /// CodigoPostal is text, so letters and leading zeros are kept as given.
        /// </summary>
        public string CodigoPostal {
            get { return this.mCodigoPostal; }
            set { this.mCodigoPostal = value; }
        }
        public string IngresosBrutos
        {
            get { return this.mIngresosBrutos; }
            set { this.mIngresosBrutos = value; }
        }

        /// <summary>
        /// PuntoVenta is text, so a value such as "0003" keeps leading zeros an int would drop.
        /// </summary>
        public string PuntoVenta
        {
            get { return this.mPuntoVenta; }
            set { this.mPuntoVenta = value; }
        }
        #endregion
    }
}
