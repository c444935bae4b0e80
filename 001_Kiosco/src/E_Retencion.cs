/*
 * Holds a record with long ids, an int RetencionTipoId and ObraSocialId, a DateTime Fecha, text
 * Localidad and double BaseImponible and Monto, each a plain get and set with no calculation
 * between them; E_Retenciones lists them.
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
    public class E_Retencion
    {
        #region "Propiedades"
        private string mLocalidad;
        private long mId;
        private int mRetencionTipoId;
        private DateTime mFecha;
        private long mComprobante;
        private double mBaseImponible;
        private double mMonto;
        private long mComprobanteID;
        private int mObraSocialId;

        public int RetencionTipoId
        {
            get { return this.mRetencionTipoId; }
            set { this.mRetencionTipoId = value; }
        }

        /// <summary>
        /// An unset Fecha reads DateTime.MinValue, since DateTime cannot be null.
        /// </summary>
        public DateTime Fecha
        {
            get { return this.mFecha; }
            set { this.mFecha = value; }
        }

        /// <summary>
        /// Comprobante and ComprobanteID are separate long fields; setting one leaves the other
        /// unchanged.
        /// </summary>
        public long Comprobante
        {
            get { return this.mComprobante; }
            set { this.mComprobante = value; }
        }

        public long ComprobanteID
        {
            get { return this.mComprobanteID; }
            set { this.mComprobanteID = value; }
        }

        public string Localidad
        {
            get { return this.mLocalidad; }
            set { this.mLocalidad = value; }
        }

        public long Id
        {
            get { return this.mId; }
            set { this.mId = value; }
        }

        public double BaseImponible
        {
            get { return this.mBaseImponible; }
            set { this.mBaseImponible = value; }
        }

        /// <summary>
        /// Monto is never derived from BaseImponible here: setting BaseImponible to 1000 leaves
        /// Monto at 0 until a caller assigns it.
        /// </summary>
        public double Monto
        {
            get { return this.mMonto; }
            set { this.mMonto = value; }
        }

        /// <summary>
        /// ObraSocialId is an int that reads 0 until set, so 0 cannot be told apart from unset.
        /// </summary>
        public int ObraSocialId
        {
            get { return this.mObraSocialId; }
            set { this.mObraSocialId = value; }
        }
        #endregion

        #region "Metodos"

        public E_Retencion()
        {
        }
        #endregion
    }
}
