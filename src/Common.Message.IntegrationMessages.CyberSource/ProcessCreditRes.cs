/*
 * Credit response with no data-contract attributes, so serializers map every public property,
 * including null sections and a submitTimeUtc left at DateTime.MinValue.
 */
using System;

namespace Common.Message.IntegrationMessages.CyberSource
{
    public class ProcessCreditRes
    {
        public ClientReferenceInformation clientReferenceInformation { get; set; }
        public CreditAmountDetails creditAmountDetails { get; set; }
        public string id { get; set; }
        public OrderInformation orderInformation { get; set; }
        public PaymentInformation paymentInformation { get; set; }
        public string reconciliationId { get; set; }
        public string status { get; set; }
        public DateTime submitTimeUtc { get; set; }
        public Links _links { get; set; }
    }
}
