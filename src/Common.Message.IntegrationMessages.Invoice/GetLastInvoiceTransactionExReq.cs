/*
 * Identifies merchant and terminal by long ids; IncludeAll is a flag that stays false unless set.
 */
namespace Common.Message.IntegrationMessages.Invoice
{
    public class GetLastInvoiceTransactionExReq : InvoiceIntegrationRequestBase
    {
        public long MerchantId { get; set; }
        public long TerminalId { get; set; }
        public bool IncludeAll { get; set; }
    }
}
