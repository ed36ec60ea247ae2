using System.Configuration;

namespace Common.Constants
{
    /// <summary>The secret key of the Invoice Cloud requests (appSetting INVSecretKey) and the names of their hashed fields.</summary>
    public static class InvoiceCloudCommunicatorConstants
    {
        public static string INVSecretKey
        {
            get { return ConfigurationManager.AppSettings["INVSecretKey"]; }
        }

        public const string TxnDateTime = "TxnDateTime";
        public const string TerminalId = "TerminalId";
        public const string MerchantId = "MerchantId";
        public const string OrderId = "OrderId";
    }
}
