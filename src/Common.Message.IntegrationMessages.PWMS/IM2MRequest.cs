/*
 * M2M transfer contract: the request names the sender by mobile number, MID and TID, carries a
 * SecureHash, destination, decimal amount and FeesField list, and the reply returns two
 * transaction ids.
 */
using Common.Message.CubeMessages.PayLink;
using System.Collections.Generic;

namespace Common.Message.IntegrationMessages.PWMS
{
    public class M2MRequest : PWMSIntegrationRequestBase
    {
        public string MobileNumber { get; set; }
        public string SecureHash { get; set; }
        public int ChannelId { get; set; }
        public string MID { get; set; }
        public string TID { get; set; }
        public string To { get; set; }
        public decimal Amount { get; set; }
        public List<FeesField> AdditionalDataFields { get; set; }
    }
    public class M2MResponse : PWMSIntegrationResponseBase
    {
        public string ExternalTxnId { get; set; }
        public string PWMSTxnId { get; set; }
    }
}
