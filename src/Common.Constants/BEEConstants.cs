namespace Common.Constants
{
    public static class BEEConstants
    {
        /// <summary>Configuration parameters: the BEE host's user name and password.</summary>
        public const string BEEUserName = "BEEUserName";
        public const string BEEPassword = "BEEPassword";
        public const string BEE_Version3 = "3.0";
        public const string Transaction = "Transaction";
        public const string ServicesList = "ServicesList";
        public const string BEEAR = "ar";
        public const string BEEEN = "en";
        /// <summary>The HostID of the BEE biller host in the Hosts table.</summary>
        public const int BEESHostID = 40;
    }
}
