/*
 * Asks by long merchant and terminal ids plus an int TransactionType, which is 0 when unset.
 */
namespace Common.Message.IntegrationMessages.Invoice
{
    public class GetMerchantInvoiceBalanceExReq : InvoiceIntegrationRequestBase
    {
        public long MerchantId { get; set; }
        public long TerminalId { get; set; }
        public int TransactionType { get; set; }
    }
}
