/*
 * Filters and pages a merchant's orders. TerminalId and PaymentStatus are nullable so they can be
 * left unset, insertion dates bound the search as strings, and SortCol, SortDir, CurrentPage and
 * PageSize control ordering and paging.
 */
namespace Common.Message.IntegrationMessages.Invoice
{
    public class OrdersSearchExReq : InvoiceIntegrationRequestBase
    {
        public long? TerminalId { get; set; }
        public decimal MerchantId { get; set; }
        public string InsertionDateFrom { get; set; }
        public string InsertionDateTo { get; set; }
        public OrderPaymentStatus? PaymentStatus { get; set; }
        public int CurrentPage { get; set; }
        public int PageSize { get; set; }
        public string SortCol { get; set; }
        public string SortDir { get; set; }
        public string MerchantReference { get; set; }

    }

}
