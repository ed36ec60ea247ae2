/*
 * Searches by long merchant and terminal ids and a string date range, paged by CurrentPage and
 * PageSize; IncludeAll stays false unless set.
 */
namespace Common.Message.IntegrationMessages.Invoice
{
    public class SearchInvoiceTransactionsExReq : InvoiceIntegrationRequestBase
    {
        public long MerchantId { get; set; }
        public long TerminalId { get; set; }
        public string DateFrom { get; set; }
        public string DateTo { get; set; }
        public int CurrentPage { get; set; }
        public int PageSize { get; set; }
        public bool IncludeAll { get; set; }
    }
}
