/*
 * Request body for a payment, the widest request here, with reference, processing, payment, order,
 * buyer, recipient, device, merchant, aggregator, consumer-authentication and point-of-sale
 * sections plus merchant-defined entries. As a CyberSourceReq, ToString serializes it with
 * Json.NET, where EmitDefaultValue=false drops each null section.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

using static Common.Constants.CyberSourceConstants;

namespace Common.Message.IntegrationMessages.CyberSource
{
    [DataContract]
    public class ProcessPaymentReq : CyberSourceReq
    {
        [DataMember(EmitDefaultValue = false)]
        public ClientReferenceInformation clientReferenceInformation { get; set; }

        /// <summary>
        /// Whether capture appears depends on its bool: false is dropped by EmitDefaultValue=false,
        /// so only true is sent.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public ProcessingInformation processingInformation { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public PaymentInformation paymentInformation { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public OrderInformation orderInformation { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public BuyerInformation buyerInformation { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public RecipientInformation recipientInformation { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public DeviceInformation deviceInformation { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public MerchantInformation merchantInformation { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public AggregatorInformation aggregatorInformation { get; set; }

        /// <summary>
        /// The same ConsumerAuthenticationInformation type is also sent by CheckEnrollmentReq and
        /// ValidateAuthenticationReq.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public ConsumerAuthenticationInformation consumerAuthenticationInformation { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public PointOfSaleInformation pointOfSaleInformation { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public List<MerchantDefinedInformation> merchantDefinedInformation { get; set; }
    }
}
