/*
 * Asks for one order's full details by numeric id, scoped by merchant and terminal; unlike
 * GetOrderDetailsRequest, Id here is a long.
 */
using Framework.Definitions.PrivoraBill;
using System.Runtime.Serialization;

namespace Common.Message.PrivoraBillMessages.InvoiceCloudMessages
{
    [DataContract]
    public class FetchOrderDetailsRequest : PrivoraBillRequestBase
    {
        [DataMember]
        public long Id { get; set; }
        [DataMember]
        public decimal MerchantId { get; set; }

        [DataMember]
        public long TerminalId { get; set; }
    }
}
