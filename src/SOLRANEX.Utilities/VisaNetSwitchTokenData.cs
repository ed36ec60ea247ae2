namespace SOLRANEX.Utilities
{
    /// <summary>The VisaNet switch token: the first account identification (the QR order of the payment).</summary>
    public class VisaNetSwitchTokenData
    {
        /// <summary>
        /// Left null unless assigned; nothing here validates the value.
        /// </summary>
        public string ACCT_ID1 { get; set; }
    }
}
