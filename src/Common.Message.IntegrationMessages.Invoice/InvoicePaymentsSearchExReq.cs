/*
 * Filters payments by merchant, terminal, account name and number, and a date range, and asks for
 * one page of the results.
 */
namespace Common.Message.IntegrationMessages.Invoice
{
    public class InvoicePaymentsSearchExReq : InvoiceIntegrationRequestBase
    {
        public long MerchantId { get; set; }
        public long TerminalId { get; set; }
        public string AccountName { get; set; }
        public string AccountNumber { get; set; }
        /// <summary>
        /// The dates are plain strings, and their format is not checked here.
        /// </summary>
        public string DateFrom { get; set; }
        public string DateTo { get; set; }
        /// <summary>
        /// CurrentPage and PageSize are ints that stay 0 if the caller does not set them.
        /// </summary>
        public int CurrentPage { get; set; }
        public int PageSize { get; set; }
    }
}
