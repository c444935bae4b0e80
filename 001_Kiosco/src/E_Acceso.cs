/*
 * Holds one access record as nine string properties, each a plain get and set over a private field
 * with no checks or conversion, and E_Accesos gathers such records in a list. The empty
 * constructor assigns nothing, so every property reads null until a caller sets it.
 */
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

namespace Kiosco
{
    public class E_Acceso
    {
        #region Propiedades
        private string mTerminales;
        private string mOrden;
        private string mNombreReal;
        private string mNombre;
        private string mId;
        private string mSucursalNumero;
        private string mAuditoria;
        private string mInteractivo;
        private string mUrl;

        public string Terminales
        {
            get { return this.mTerminales; }
            set { this.mTerminales = value; }
        }

        public string Orden
        {
            get { return this.mOrden; }
            set { this.mOrden = value; }
        }

        public string NombreReal
        {
            get { return this.mNombreReal; }
            set { this.mNombreReal = value; }
        }

        public string Nombre
        {
            get { return this.mNombre; }
            set { this.mNombre = value; }
        }

        /// <summary>
        /// Id is text, not a number, so equality is a string comparison: "7" and "07" count as
        /// different ids unless a caller parses them first.
        /// </summary>
        public string Id
        {
            get { return this.mId; }
            set { this.mId = value; }
        }

        public string SucursalNumero
        {
            get { return this.mSucursalNumero; }
            set { this.mSucursalNumero = value; }
        }

        /// <summary>
        /// Auditoria, and Interactivo below, are strings rather than bools, so any on/off meaning
        /// lives in whatever text callers store; nothing here trims the text or normalises its
        /// case.
        /// </summary>
        public string Auditoria
        {
            get { return this.mAuditoria; }
            set { this.mAuditoria = value; }
        }

        public string Interactivo
        {
            get { return this.mInteractivo; }
            set { this.mInteractivo = value; }
        }

        public string Url
        {
            get { return this.mUrl; }
            set { this.mUrl = value; }
        }
        #endregion
        #region Metodos
        public E_Acceso()
        {
        }
        #endregion
    }
}
