/*
 * Holds one article record: text names and codes, a long Id, Precio, Costo and related amounts as
 * double, related-record ids, stock figures and Activo as int, and two bool flags. Every property
 * is a plain get and set, so negative stock or prices are stored as given. ToString is the only
 * logic, and E_Articulos groups instances in a list.
 */
namespace Kiosco
{
    public class E_Articulo
    {
        #region "Propiedades"
        private string mNombre;
        private long mId;
        private double mPrecio;
        private double mPrecioNeto;
        private int mProveedorId;
        private int mRubroId;
        private int mStock;
        private int mStockMinimo;
        private int mStockPedido;
        private int mActivo;
        private int mUnidadesBulto;
        private double mCosto;
        private double mUtilidad;
        private double mRecargo;
        private double mPjeIva;
        private string mCodigoBarra;
        private string mCodigo;
        private bool mIva;
        private int mPuntoPedido;
        private bool mSePesa;
        private string mCodigoArticulo;
        private string mCodigoParticular;

        public bool SePesa
        {
            get { return this.mSePesa; }
            set { this.mSePesa = value; }
        }

        public string Nombre
        {
            get { return this.mNombre; }
            set { this.mNombre = value; }
        }
        public string Codigo
        {
            get { return this.mCodigo; }
            set { this.mCodigo = value; }
        }

        public string CodigoParticular
        {
            get { return this.mCodigoParticular; }
            set { this.mCodigoParticular = value; }
        }

        public string CodigoArticulo
        {
            get { return this.mCodigoArticulo; }
            set { this.mCodigoArticulo = value; }
        }
        /// <summary>
        /// Id is a long, the same type as E_ComprasRenglon.ArticuloId, so an id copies between them
        /// with no conversion.
        /// </summary>
        public long Id
        {
            get { return this.mId; }
            set { this.mId = value; }
        }

        public int PuntoPedido
        {
            get { return this.mPuntoPedido; }
            set { this.mPuntoPedido = value; }
        }

        /// <summary>
        /// Precio and the other amounts are doubles, so arithmetic carries binary rounding: 0.1 +
        /// 0.2 yields 0.30000000000000004, and any rounding for display is left to callers.
        /// </summary>
        public double Precio
        {
            get { return this.mPrecio; }
            set { this.mPrecio = value; }
        }

        public double Utilidad
        {
            get { return this.mUtilidad; }
            set { this.mUtilidad = value; }
        }

        public double Recargo
        {
            get { return this.mRecargo; }
            set { this.mRecargo = value; }
        }

        public double PrecioNeto
        {
            get { return this.mPrecioNeto; }
            set { this.mPrecioNeto = value; }
        }

        /// <summary>
        /// ProveedorId and RubroId are ints while E_Proveedor.Id and E_Rubro.Id are longs, so
        /// assigning one of those ids here needs an explicit cast.
        /// </summary>
        public int ProveedorId
        {
            get { return this.mProveedorId; }
            set { this.mProveedorId = value; }
        }

        public int UnidadesBulto
        {
            get { return this.mUnidadesBulto; }
            set { this.mUnidadesBulto = value; }
        }

        public int RubroId
        {
            get { return this.mRubroId; }
            set { this.mRubroId = value; }
        }

        public int Stock
        {
            get { return this.mStock; }
            set { this.mStock = value; }
        }

        public int StockMinimo
        {
            get { return this.mStockMinimo; }
            set { this.mStockMinimo = value; }
        }

        public int StockPedido
        {
            get { return this.mStockPedido; }
            set { this.mStockPedido = value; }
        }

        /// <summary>
        /// Activo is an int, so any integer can be stored, not only 0 and 1.
        /// </summary>
        public int Activo
        {
            get { return this.mActivo; }
            set { this.mActivo = value; }
        }

        public double Costo
        {
            get { return this.mCosto; }
            set { this.mCosto = value; }
        }

        public string CodigoBarra
        {
            get { return this.mCodigoBarra; }
            set { this.mCodigoBarra = value; }
        }

        /// <summary>
        /// Iva is a bool and PjeIva a separate double; the two are set independently and nothing
        /// here keeps them consistent.
        /// </summary>
        public bool Iva
        {
            get { return this.mIva; }
            set { this.mIva = value; }
        }

        public double PjeIva
        {
            get { return this.mPjeIva; }
            set { this.mPjeIva = value; }
        }

        public override string ToString()
        {
            // Joins Id and Nombre with a pipe: Id 42 and Nombre "Cafe" give "42|Cafe"; a null
            // Nombre gives "42|", since concatenation treats null as empty, and a fresh instance
            // gives "0|".
            return Id + "|" + Nombre;
        }
        #endregion
        #region "Metodos"

        public E_Articulo()
        {
        }

        #endregion
    }
}
