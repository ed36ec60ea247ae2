/*
 * Request for one stored card's details, carrying the same session, customer and amount fields as
 * the card-list request plus the CardId from that list's entries.
 */
using Common.Message.IntegrationMessages.Tokenization;
using System.Runtime.Serialization;

namespace Common.Message.IntegrationMessages.BraroniaTokenization
{
    [DataContract]
    public class CardDetailsReq : BraroniaTokenizationIntegrationRequestBase
    {
        [DataMember]
        public string SessionId { get; set; }
        [DataMember]
        public string CustomerId { get; set; }
        [DataMember]
        public decimal Amount { get; set; }
        [DataMember]
        public long CardId { get; set; }
    }
}
