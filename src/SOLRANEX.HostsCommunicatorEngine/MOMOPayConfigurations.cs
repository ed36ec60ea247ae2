using Common.Constants;

namespace SOLRANEX.HostsCommunicatorEngine
{
    /// <summary>The MoMo Pay request of one call: its kind, references and the merchant's API user.</summary>
    public class MOMOPayConfigurations : AdditionalConfigurations
    {
        /// <summary>
        /// The API user and password are kept as given; this type neither encrypts nor checks them.
        /// </summary>
        public MOMOPayConstants.MOMOPayTransactionType TransactionType { get; set; }
        public string RequestReferenceId { get; set; }
        public string MerchantRefId { get; set; }
        public string MerchantToken { get; set; }
        public string MerchantLoginValue { get; set; }
        public string BcAuthRefId { get; set; }
        public string BaseURL { get; set; }
        public string MomoPayApiUser { get; set; }
        public string MomoPayApiPassword { get; set; }
    }
}
