using Common.Constants;

namespace SOLRANEX.HostsCommunicatorEngine
{
    /// <summary>The CyberSource account of one call (keys decrypted from the merchant's CyberSource account).</summary>
    public class CybersourceConfigurations : AdditionalConfigurations
    {
        /// <summary>
        /// All three account values are plain text once decrypted, and each call needs them filled.
        /// </summary>
        public string CyberMerchantId { get; set; }
        public string CyberSourceKeyId { get; set; }
        public string CyberSourceSecretKey { get; set; }
        public bool IsWebRequest { get; set; }
        public CyberSourceConstants.TrasnactionType TxnTypeId { get; set; }
    }
}
