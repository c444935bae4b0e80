namespace Kiosco.Negocios
{
    /// <summary>
    /// A product as it goes into a sale, priced for a price list; N_Articulos builds it.
    /// </summary>
    public class Producto
    {
        public string Id { get; private set; }
        public string Nombre { get; private set; }
        public double Precio { get; private set; }
        public string CodigoBarra { get; private set; }
        public bool Iva { get; private set; }
        public double Costo { get; private set; }
        public double Cantidad { get; private set; }
        public bool SePesa { get; private set; }
        public double Stock { get; set; }
        public double PjeDescuento { get; private set; }
        public double PjeIva { get; private set; }
        public string MarcaId { get; private set; }

        /// <summary>
        /// The eleventh and fourteenth values are placeholders that every caller passes as 0 and "".
        /// </summary>
        public Producto(string id, string nombre, double precio, string codigoBarra, bool iva, double costo,
            double cantidad, bool sePesa, double stock, double pjeDescuento, double sinUso, double pjeIva,
            string marcaId, string sinUsoTexto)
        {
            Id = id;
            Nombre = nombre;
            Precio = precio;
            CodigoBarra = codigoBarra;
            Iva = iva;
            Costo = costo;
            Cantidad = cantidad;
            SePesa = sePesa;
            Stock = stock;
            PjeDescuento = pjeDescuento;
            PjeIva = pjeIva;
            MarcaId = marcaId;
        }
    }
}
