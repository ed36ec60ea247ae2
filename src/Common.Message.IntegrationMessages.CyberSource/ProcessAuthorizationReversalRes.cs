/*
 * Response for an authorization reversal, holding reference, id, order, processor details,
 * reversed amounts, status, time and links. It does not derive from CyberSourceRes, so it has no
 * base Response or URL fields.
 */
using System;
using System.Runtime.Serialization;

namespace Common.Message.IntegrationMessages.CyberSource
{
    [DataContract]
    public class ProcessAuthorizationReversalRes
    {
        [DataMember(EmitDefaultValue = false)]
        public ClientReferenceInformation clientReferenceInformation { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string id { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public OrderInformation orderInformation { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public ProcessorInformation processorInformation { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public ReversalAmountDetails reversalAmountDetails { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string status { get; set; }

        /// <summary>
        /// An absent submitTimeUtc leaves DateTime.MinValue after reading.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public DateTime submitTimeUtc { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public Links _links { get; set; }
    }
}
