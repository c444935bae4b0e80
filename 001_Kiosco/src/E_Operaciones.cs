namespace Kiosco
{
    /// <summary>
    /// Document types of the cash movements of a voucher: pesos and dollars.
    /// </summary>
    public enum E_Operaciones
    {
        Efectivo = 101,
        Dolares = 102,
    }
}
