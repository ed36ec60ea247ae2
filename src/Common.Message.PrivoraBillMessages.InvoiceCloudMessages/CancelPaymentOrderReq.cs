/*
 * Asks for a payment order to be cancelled, identified by its id or its key.
 */
using Common.Message.IntegrationMessages.Invoice;
using Framework.Definitions.PrivoraBill;
using System.Runtime.Serialization;

namespace Common.Message.PrivoraBillMessages.InvoiceCloudMessages
{
    [DataContract]
    public class CancelPaymentOrderReq : PrivoraBillRequestBase
    {
        /// <summary>
        /// With EmitDefaultValue false, an id of 0, a null key or a default-valued Status is left
        /// out of the payload entirely.
        /// </summary>
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public long OrderId { get; set; }

        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string OrderKey { get; set; }

        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public OrderPaymentStatus Status { get; set; }

    }
}
