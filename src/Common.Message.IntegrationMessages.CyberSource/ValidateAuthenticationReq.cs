/*
 * Request body for authentication validation, with reference, order, payment and
 * consumer-authentication sections; as a CyberSourceReq, ToString produces its JSON with null
 * sections omitted.
 */
using System.Runtime.Serialization;

namespace Common.Message.IntegrationMessages.CyberSource
{
    [DataContract]
    public class ValidateAuthenticationReq : CyberSourceReq
    {
        [DataMember(EmitDefaultValue = false)]
        public ClientReferenceInformation clientReferenceInformation { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public OrderInformation orderInformation { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public PaymentInformation paymentInformation { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public ConsumerAuthenticationInformation consumerAuthenticationInformation { get; set; }
    }
}
