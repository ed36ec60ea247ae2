/*
 * Response shape for a capture call, holding reference details, id, order details, reconciliation
 * id, status, submission time and follow-up links. Every member is marked to be skipped on output
 * while it holds its type's default value.
 */
using System;
using System.Runtime.Serialization;

using Common.Message.IntegrationMessages.CyberSource;

namespace Common.Message.IntegrationMessages.CyberSource
{
    [DataContract]
    public class CapturePaymentRes
    {
        [DataMember(EmitDefaultValue = false)]
        public ClientReferenceInformation clientReferenceInformation { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string id { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public OrderInformation orderInformation { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string reconciliationId { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string status { get; set; }

        /// <summary>
        /// A DateTime cannot be null, so a payload without this field leaves DateTime.MinValue,
        /// which EmitDefaultValue=false also drops if the object is written out again.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public DateTime submitTimeUtc { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public Links _links { get; set; }

    }
}
