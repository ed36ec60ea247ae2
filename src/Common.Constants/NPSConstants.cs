namespace Common.Constants
{
    public static class NPSConstants
    {
        /// <summary>The UCAF (Mastercard SecureCode) data of an e-commerce payment, around its authentication token.</summary>
        public const string UcafMessage = "UCAF{0}";
    }
}
