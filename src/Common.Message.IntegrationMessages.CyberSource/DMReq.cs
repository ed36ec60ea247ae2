/*
 * Request body grouping reference, processing, aggregator, order, payment, device and
 * merchant-defined sections; it inherits CyberSourceReq, so ToString gives its JSON.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

using Common.Message.IntegrationMessages.CyberSource;

namespace Common.Message.IntegrationMessages.CyberSource
{
    public class DMReq : CyberSourceReq
    {
        [DataMember(EmitDefaultValue = false)]
        public ClientReferenceInformation clientReferenceInformation { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public ProcessingInformation processingInformation { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public AggregatorInformation aggregatorInformation { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public OrderInformation orderInformation { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public PaymentInformation paymentInformation { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public DeviceInformation deviceInformation { get; set; }

        /// <summary>
        /// Json.NET writes the list entries as one array in list order, one element per
        /// MerchantDefinedInformation.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public List<MerchantDefinedInformation> merchantDefinedInformation { get; set; }

    }
}
