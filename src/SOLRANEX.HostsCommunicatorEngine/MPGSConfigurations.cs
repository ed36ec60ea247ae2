/*
 * Carries one MPGS call's account, credentials and order as settable properties next to what
 * AdditionalConfigurations holds; it does no work itself, so whatever fills it decides what each
 * value is.
 */
using Common.Constants;

namespace SOLRANEX.HostsCommunicatorEngine
{
    /// <summary>The MPGS account and order of one call (the account's settings decrypted from MPGSAccounts).</summary>
    public class MPGSConfigurations : AdditionalConfigurations
    {
        public string URL { get; set; }
        public string MerchantName { get; set; }
        public string MPGSUser { get; set; }
        public string MPGSPass { get; set; }
        public string OrderId { get; set; }
        public MPGSConstants.TransactionType TrxnType { get; set; }
        public bool IsWebRequest { get; set; }
        public string POSEntryMode { get; set; }
        public bool MerchantIsAuthCapture { get; set; }
        public bool MerchantIsAuthCaptureOneShot { get; set; }
        public string AuthCode { get; set; }
        /// <summary>
        /// Nullable, so a call can leave sub-merchant status unset as well as true or false.
        /// </summary>
        public bool? IsSubMerchant { get; set; }
        public string Session { get; set; }
        public string _3DSecureId { get; set; }
    }
}
