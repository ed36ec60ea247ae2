/*
 * Asks for a reminder on the order with the given key, scoped to merchant and terminal; its reply
 * class is empty.
 */
using Framework.Definitions.PrivoraBill;
using System.Runtime.Serialization;

namespace Common.Message.PrivoraBillMessages.InvoiceCloudMessages
{
    [DataContract]
    public class SendOrderReminderReq : PrivoraBillRequestBase
    {
        [DataMember]
        public decimal MerchantId { get; set; }

        [DataMember]
        public long TerminalId { get; set; }

        [DataMember]
        public string OrderKey { get; set; }
    }
}
