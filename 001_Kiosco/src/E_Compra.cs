/*
 * Holds a record with a decimal Id and Numero, int codes, DateTime fields, amounts split between
 * decimal and double, text Nombre and Descripcion, and a bool Gastos. Every property is a plain
 * get and set, so nothing derives Total from the other amounts; callers set each one. E_Compras
 * lists these records.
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
    public class E_Compra
    {
        #region "Propiedades"
        private decimal mId;
        private int mProveedorId;
        private int mUsuarioId;
        private DateTime mFechaComprobante;
        private int mFormulario;
        private decimal mNumero;
        private int mComprobanteTipo;
        private decimal mCostoExento;
        private decimal mMontoExento;
        private decimal mMontoGravado;
        private DateTime mFechaRegistro;
        private DateTime mFechaAnulado;
        private string mNombre;
        private string mDescripcion;

        private double mTotal;
        private double mMontoNoGravado;
        private bool mGastos;
        /// <summary>
        /// Id is decimal, the same type as E_ComprasRenglon.CompraId, so a row can store this Id
        /// with no conversion.
        /// </summary>
        public decimal Id
        {
            get { return this.mId; }
            set { this.mId = value; }
        }
        public string Nombre
        {
            get { return this.mNombre; }
            set { this.mNombre = value; }
        }
        /// <summary>
        /// ProveedorId is an int while E_Proveedor.Id is a long, so assigning one here needs an
        /// explicit cast.
        /// </summary>
        public int ProveedorId
        {
            get { return this.mProveedorId; }
            set { this.mProveedorId = value; }
        }

        public int UsuarioId
        {
            get { return this.mUsuarioId; }
            set { this.mUsuarioId = value; }
        }

        public DateTime FechaComprobante
        {
            get { return this.mFechaComprobante; }
            set { this.mFechaComprobante = value; }
        }

        /// <summary>
        /// Formulario and ComprobanteTipo are int codes with no range check; each reads 0 until
        /// set.
        /// </summary>
        public int Formulario
        {
            get { return this.mFormulario; }
            set { this.mFormulario = value; }
        }

        /// <summary>
        /// Numero is decimal, holding up to 28 significant digits exactly, more than a long can.
        /// </summary>
        public decimal Numero
        {
            get { return this.mNumero; }
            set { this.mNumero = value; }
        }

        public int ComprobanteTipo
        {
            get { return this.mComprobanteTipo; }
            set { this.mComprobanteTipo = value; }
        }

        public decimal CostoExento
        {
            get { return this.mCostoExento; }
            set { this.mCostoExento = value; }
        }

        /// <summary>
        /// Total and MontoNoGravado are double while CostoExento, MontoExento and MontoGravado are
        /// decimal; C# has no implicit conversion between the two, so sums need a cast, e.g.
        /// (double)MontoGravado + Total.
        /// </summary>
        public double Total
        {
            get { return this.mTotal; }
            set { this.mTotal = value; }
        }

        public string Descripcion
        {
            get { return this.mDescripcion; }
            set { this.mDescripcion = value; }
        }

        public decimal MontoExento
        {
            get { return this.mMontoExento; }
            set { this.mMontoExento = value; }
        }

        public decimal MontoGravado
        {
            get { return this.mMontoGravado; }
            set { this.mMontoGravado = value; }
        }

        public double MontoNoGravado
        {
            get { return this.mMontoNoGravado; }
            set { this.mMontoNoGravado = value; }
        }

        public bool Gastos
        {
            get { return this.mGastos; }
            set { this.mGastos = value; }
        }

        public DateTime FechaRegistro
        {
            get { return this.mFechaRegistro; }
            set { this.mFechaRegistro = value; }
        }

        /// <summary>
        /// DateTime cannot be null, so an unassigned FechaAnulado reads DateTime.MinValue; that
        /// value is the only "not set" marker available, and FechaComprobante and FechaRegistro
        /// behave the same.
        /// </summary>
        public DateTime FechaAnulado {
            get { return this.mFechaAnulado; }
            set { this.mFechaAnulado = value; }
        }
        #endregion

        #region "Metodos"

        public E_Compra()
        {
        }

        #endregion
    }
}
