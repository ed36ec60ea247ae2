/*
 * Reply to a cancel-payment-order request; since EmitDefaultValue is false, Message is left out of
 * the payload when it is null.
 */
using Framework.Definitions.PrivoraBill;
using System.Runtime.Serialization;

namespace Common.Message.PrivoraBillMessages.InvoiceCloudMessages
{
    [DataContract]
    public class CancelPaymentOrderRes : PrivoraBillResponseBase
    {
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string Message { get; set; }
    }
}
