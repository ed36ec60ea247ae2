/*
 * Request sent to list a customer's stored cards, identified by session and customer id with an
 * amount; only its [DataMember] properties are serialized.
 */
using Common.Message.IntegrationMessages.Tokenization;
using System.Runtime.Serialization;

namespace Common.Message.IntegrationMessages.BraroniaTokenization
{
    [DataContract]
    public class AllCardsForCustomerReq : BraroniaTokenizationIntegrationRequestBase
    {
        [DataMember]
        public string SessionId { get; set; }
        [DataMember]
        public string CustomerId { get; set; }
        [DataMember]
        public decimal Amount { get; set; }
    }
}
