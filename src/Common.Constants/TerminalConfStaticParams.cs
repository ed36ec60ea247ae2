namespace Common.Constants
{
    /// <summary>
    /// Fixed names in the configuration file that a terminal downloads: the table attributes that point it at the
    /// host, software and configuration downloads, and the parameter ids that carry its own ids.
    /// </summary>
    public static class TerminalConfStaticParams
    {
        public const string HOST_URI = "HOST_URI";
        public const string TMSSW = "TMSSW";
        public const string TMSCONF = "TMSCONF";
        public const string EMVCardAcceptorTerminalID = "9F1C";
        public const string EMVCardAcceptorMerchantID = "9F16";
        public const string TerminalID = "TerminalID";
    }
}
