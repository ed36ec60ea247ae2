/*
 * Asks by merchant and terminal ids, both typed decimal rather than integer.
 */
namespace Common.Message.IntegrationMessages.Invoice
{
    public class FetchMerchantDashboardExternalReq : InvoiceIntegrationRequestBase
    {
        public decimal MerchantId { get; set; }
        public decimal TerminalId { get; set; }
    }
}
