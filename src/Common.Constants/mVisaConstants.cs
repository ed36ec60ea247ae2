namespace Common.Constants
{
    public static class mVisaConstants
    {
        public const string mVisa = "mVisa";
        /// <summary>Keys of the configuration parameters with the address the mVisa switch listener binds to.</summary>
        public const string P2MmVisaTcpListenerIP = "P2MmVisaTcpListenerIP";
        public const string P2MmVisaTcpListenerPort = "P2MmVisaTcpListenerPort";
    }
}
