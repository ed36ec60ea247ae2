/*
 * Response for a payment, holding id, status, reconciliation id, links, an embedded capture,
 * errors and the response-side reference, processor, payment, order and point-of-sale sections. It
 * does not derive from CyberSourceRes.
 */
using System.Runtime.Serialization;

namespace Common.Message.IntegrationMessages.CyberSource
{
    [DataContract]
    public class ProcessPaymentRes
    {
        [DataMember(EmitDefaultValue = false)]
        public string id { get; set; }

        /// <summary>
        /// A string here, unlike the DateTime in most responses, so the text is kept as received
        /// without date parsing, and an absent value stays null.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public string submitTimeUtc { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string status { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string reconciliationId { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public Links _links { get; set; }

        /// <summary>
        /// _embedded.capture holds a Capture entry with its own status and self link.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public Embedded _embedded { get; set; }
        
        [DataMember(EmitDefaultValue = false)]
        public ErrorInformation errorInformation { get; set; }

        /// <summary>
        /// These sections use the *Res variants of the reference, payment, order and point-of-sale
        /// types, not the request-side types.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public ClientReferenceInformationRes clientReferenceInformation { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public ProcessorInformation processorInformation { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public PaymentInformationRes paymentInformation { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public OrderInformationRes orderInformation { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public PointOfSaleInformationRes pointOfSaleInformation { get; set; }
    }
}
