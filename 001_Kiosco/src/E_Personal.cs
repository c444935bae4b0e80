/*
 * Holds a record with the same ten property names and types as E_Proveedor, plus TipoEmpleadoId,
 * Matricula, EspecialidadId, DatosBancarios, FechaNacimiento and Activo. The two classes share no
 * base type, so turning one into the other means copying each property by hand. Every property is
 * a plain get and set; E_Personales lists these records.
 */
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

namespace Kiosco
{
    public class E_Personal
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
        private int mTipoEmpleadoId;
        private string mMatricula;
        private int mEspecialidadId;
        private string mDatosBancarios;
        private string mFechaNacimiento;
        private bool mActivo;
        /// <summary>
        /// CondicionIva is an int code with no range check, the same type used in E_Cliente,
        /// E_Empresa and E_Proveedor.
        /// </summary>
        public int CondicionIva
        {
            get { return this.mCondicionIva; }
            set { this.mCondicionIva = value; }
        }
        /// <summary>
        /// Activo defaults to false, so a record built without setting it reads false.
        /// </summary>
        public bool Activo
        {
            get { return this.mActivo; }
            set { this.mActivo = value; }
        }
        /// <summary>
        /// TipoEmpleadoId is an int with no range check; it reads 0 until set.
        /// </summary>
        public int TipoEmpleadoId
        {
            get { return this.mTipoEmpleadoId; }
            set { this.mTipoEmpleadoId = value; }
        }
        public string Matricula
        {
            get { return this.mMatricula; }
            set { this.mMatricula = value; }
        }
        /// <summary>
        /// FechaNacimiento is a string, not a DateTime, so no date parsing or validation happens
        /// and the text is kept as given.
        /// </summary>
        public string FechaNacimiento
        {
            get { return this.mFechaNacimiento; }
            set { this.mFechaNacimiento = value; }
        }
        /// <summary>
        /// EspecialidadId is an int while E_Especialidad.Id is a long, so assigning that Id here
        /// needs an explicit cast.
        /// </summary>
        public int EspecialidadId
        {
            get { return this.mEspecialidadId; }
            set { this.mEspecialidadId = value; }
        }
        public string DatosBancarios
        {
            get { return this.mDatosBancarios; }
            set { this.mDatosBancarios = value; }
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
        /// Cuit is stored as entered, with no format check.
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

        public long Id
        {
            get { return this.mId; }
            set { this.mId = value; }
        }
        #endregion

        #region "Metodos"
        public E_Personal()
        {
        }
        #endregion
    }
}
