/*
 * Holds a record of int ids, two DateTime fields, double amounts and a bool Estado, each exposed
 * through a plain get and set with no checks. A new instance reads zero amounts, DateTime.MinValue
 * dates and false; E_Cobros lists these records.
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
    public class E_Cobro
    {
        #region "Propiedades"
        private bool mEstado;
        public bool Estado
        {
            get { return this.mEstado; }
            set { this.mEstado = value; }
        }
        private double mdblSaldo;
        private double mdblPesos;
        private double mdblsaldopago;

        private int mintUsuarioId;
        private int mintTerminalId;
        private int mClienteId;
        private DateTime mFechaRegistro;
        private double mPesos;
        private double mPercepciones;
        private double mPercepcionesId;
        private DateTime mFechaComprobante;
        private int mId;
        /// <summary>
        /// ClienteId is an int but E_Cliente.Id is a string, so linking them needs a conversion: 15
        /// matches "15" only after ToString or a parse.
        /// </summary>
        public int ClienteId
        {
            get { return this.mClienteId; }
            set { this.mClienteId = value; }
        }

        public DateTime FechaRegistro
        {
            get { return this.mFechaRegistro; }
            set { this.mFechaRegistro = value; }
        }

        /// <summary>
        /// Pesos is backed by mPesos, not mdblPesos; it and Percepciones are doubles, so 0.1 + 0.2
        /// sums to 0.30000000000000004 unless rounded.
        /// </summary>
        public double Pesos
        {
            get { return this.mPesos; }
            set { this.mPesos = value; }
        }

        public double Percepciones
        {
            get { return this.mPercepciones; }
            set { this.mPercepciones = value; }
        }

        /// <summary>
        /// PercepcionesId is a double, unlike the int ids beside it; whole numbers up to 2^53 are
        /// held exactly, larger ones lose precision.
        /// </summary>
        public double PercepcionesId
        {
            get { return this.mPercepcionesId; }
            set { this.mPercepcionesId = value; }
        }

        public DateTime FechaComprobante
        {
            get { return this.mFechaComprobante; }
            set { this.mFechaComprobante = value; }
        }

        public int Id
        {
            get { return this.mId; }
            set { this.mId = value; }
        }

        public int UsuarioId
        {
            get { return this.mintUsuarioId; }
            set { this.mintUsuarioId = value; }
        }
        #endregion

        #region "Metodos"

        public E_Cobro()
        {
        }

        #endregion
    }
}
