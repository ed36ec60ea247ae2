using Common.Constants;

namespace SOLRANEX.HostsCommunicatorEngine
{
    /// <summary>The EPG account of one call (password and certificate password decrypted from the merchant's EPG account).</summary>
    public class EPGConfigurations : AdditionalConfigurations
    {
        public string Customer { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
        /// <summary>
        /// The certificate's raw bytes, opened with SSLCertPassword; both come from the merchant's
        /// EPG account.
        /// </summary>
        public byte[] SSLCertContent { get; set; }
        public string SSLCertPassword { get; set; }
        public bool IsWebRequest { get; set; }
        public EPGConstants.TrasnactionType EPGTransactionType { get; set; }
    }
}
