/*
 * Reports paid and unpaid totals as decimal amounts and int counts, plus an overall invoice count;
 * nothing here makes the counts add up.
 */
namespace Common.Message.IntegrationMessages.Invoice
{
    public class FetchMerchantDashboardExternalRes : InvoiceIntegrationResponseBase
    {
        public decimal TotalAmountPaid { get; set; }
        public decimal TotalAmountNotPaid { get; set; }
        public int TotalCountNotPaid { get; set; }
        public int TotalCountPaid { get; set; }
        public int TotalCountInvoices { get; set; }
    }
}
