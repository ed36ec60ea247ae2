/*
 * Carries a DisplayData string plus AvailableBalance, AvaliableCreditLimit and CreditDue, each a
 * decimal.
 */
namespace Common.Message.IntegrationMessages.Invoice
{
    public class GetMerchantInvoiceBalanceExRes : InvoiceIntegrationResponseBase
    {
        public string DisplayData { get; set; }
        public decimal AvailableBalance { get; set; }
        public decimal AvaliableCreditLimit { get; set; }
        public decimal CreditDue { get; set; }
    }
}
