/*
 * Processing options reused by the payment, credit, refund, reversal and DMReq bodies. It holds a
 * capture flag, processor and indicator strings, reconciliation and link ids and report fields,
 * plus nested issuer, authorization, capture and recurring options; Issuer, declared below, wraps
 * only discretionary data.
 */
using System.Runtime.Serialization;

namespace Common.Message.IntegrationMessages.CyberSource
{
    [DataContract]
    public class ProcessingInformation
    {
        /// <summary>
        /// With EmitDefaultValue=false, capture=false is omitted from the output; only capture=true
        /// is written, so a receiver sees no capture field rather than false.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public bool capture { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string processorId { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string commerceIndicator { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string paymentSolution { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string reconciliationId { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string linkId { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string purchaseLevel { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string reportGroup { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string visaCheckoutId { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public Issuer issuer { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public AuthorizationOptions authorizationOptions { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public CaptureOptions captureOptions { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public RecurringOptions recurringOptions { get; set; }

    }

    /// <summary>
    /// An Issuer whose discretionaryData is null is written as an empty object, while a null issuer
    /// drops the whole section.
    /// </summary>
    [DataContract]
    public class Issuer
    {
        [DataMember(EmitDefaultValue = false)]
        public string discretionaryData { get; set; }
    }
}
