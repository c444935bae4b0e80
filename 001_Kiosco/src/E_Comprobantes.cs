namespace Kiosco
{
    /// <summary>
    /// Document types of the vouchers that post to a customer's account and to the cash registers.
    /// </summary>
    public static class E_Comprobantes
    {
        public const int Cobro = 20;
    }
}
