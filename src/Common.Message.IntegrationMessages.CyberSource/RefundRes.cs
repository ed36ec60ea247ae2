/*
 * Declares RefundCaptureRes, holding reference, credit and refund amount details, id, order,
 * reconciliation id, status, time and links, each skipped on output while at its default.
 */
using System;
using System.Runtime.Serialization;

namespace Common.Message.IntegrationMessages.CyberSource
{
    [DataContract]
    public class RefundCaptureRes
    {
        [DataMember(EmitDefaultValue = false)]
        public ClientReferenceInformation clientReferenceInformation { get; set; }

        /// <summary>
        /// Both creditAmountDetails and refundAmountDetails are declared; whichever one the payload
        /// lacks stays null.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public CreditAmountDetails creditAmountDetails { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string id { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public OrderInformation orderInformation { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string reconciliationId { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public RefundAmountDetails refundAmountDetails { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string status { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public DateTime submitTimeUtc { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public Links _links { get; set; }
    }
}
