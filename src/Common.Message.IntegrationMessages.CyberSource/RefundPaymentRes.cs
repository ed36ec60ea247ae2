/*
 * Refund response with reference, id, order, reconciliation id, status, time and links; it has no
 * serialization attributes, so every public property is mapped.
 */
using System;

namespace Common.Message.IntegrationMessages.CyberSource
{
    public class RefundPaymentRes
    {
        public ClientReferenceInformation clientReferenceInformation { get; set; }
        public string id { get; set; }
        public OrderInformation orderInformation { get; set; }
        public string reconciliationId { get; set; }
        public string status { get; set; }
        public DateTime submitTimeUtc { get; set; }
        public Links _links { get; set; }
    }
}
