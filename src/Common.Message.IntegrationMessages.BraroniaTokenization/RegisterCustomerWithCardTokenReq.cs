/*
 * Request that registers a new customer by name and email and tokenizes a card in the same call.
 * The card fields match CreateTokenReq's one for one, so a field added to one request usually
 * belongs in the other too. Only the [DataMember] properties are serialized, and the bools default
 * to false when unset.
 */
using Common.Message.IntegrationMessages.Tokenization;
using System.Runtime.Serialization;

namespace Common.Message.IntegrationMessages.BraroniaTokenization
{
    [DataContract]
    public class RegisterCustomerWithCardTokenReq : BraroniaTokenizationIntegrationRequestBase
    {
        [DataMember]
        public string CustomerName { get; set; }
        [DataMember]
        public string CustomerEmail { get; set; }
        [DataMember]
        public BraroNiaTokenPaymentMethod PaymentMethod { get; set; }
        [DataMember]
        public string CardNumber { get; set; }
        [DataMember]
        public string CardHolderName { get; set; }
        [DataMember]
        public string ExpDate { get; set; }
        [DataMember]
        public bool IsDefault { get; set; }
        [DataMember]
        public string TokenName { get; set; }
        [DataMember]
        public bool Verify { get; set; }
        [DataMember]
        public string CVC { get; set; }
        [DataMember]
        public string GetWay { get; set; }
        [DataMember]
        public string TokenId { get; set; }
        [DataMember]
        public string CardAliasName { get; set; }

    }
}
