using System.Collections.Generic;
using Common.Constants;

namespace Common.Message.IntegrationMessages.ApplePay
{
    /// <summary>What an Apple Pay merchant registration or payment session start is made with.</summary>
    public class SharedReq
    {
        public ApplePayConstants.TrasnactionType ApplePayTransactionType { get; set; }
        public List<string> DomainNames { get; set; }
        public string EncryptTo { get; set; }
        public string InternalMerchantIdentifier { get; set; }
        public string PartnerMerchantName { get; set; }
    }
}
