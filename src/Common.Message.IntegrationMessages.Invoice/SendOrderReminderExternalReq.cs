/*
 * Names the order by OrderKey under decimal merchant and terminal ids, with two separate boolean
 * flags, IsTahweel and IsmVisa.
 */
namespace Common.Message.IntegrationMessages.Invoice
{
    public class SendOrderReminderExternalReq : InvoiceIntegrationRequestBase
    {
        public decimal MerchantId { get; set; }
        public decimal TerminalId { get; set; }
        public bool IsTahweel { get; set; }
        public bool IsmVisa { get; set; }
        public string OrderKey { get; set; }
    }
}
