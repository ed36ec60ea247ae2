/*
 * Asks for dashboard totals for one merchant and terminal; both ids are decimals and, as plain
 * DataMembers, are sent even when they are 0.
 */
using Common.Message.PrivoraBillMessages.InvoiceCloudMessages;
using Framework.Definitions.PrivoraBill;
using System.Runtime.Serialization;

namespace Common.Message.PrivoraBillMessages.InvoiceCloudMessages
{
    [DataContract]
    public class FetchMerchantDashboardReq : PrivoraBillRequestBase
    {
        [DataMember]
        public decimal MerchantId { get; set; }

        [DataMember]
        public decimal TerminalId { get; set; }
    }
}
