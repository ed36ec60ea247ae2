/*
 * Request and response for the latest order on a terminal. GetLastOrderExReq sends only the
 * TerminalId, and the response returns that order's IDs, payer, amount, currency and payment
 * method.
 */
namespace Common.Message.IntegrationMessages.Invoice
{
    public class GetLastOrderExRes : InvoiceIntegrationResponseBase
    {
        public long TerminalId { get; set; }
        /// <summary>
        /// MerchantId is a decimal here and in InitiateOrderExternalReq, but FetchInvoiceExReq
        /// carries it as a string.
        /// </summary>
        public decimal MerchantId { get; set; }
        public string BillerRefNumber { get; set; }
        public string PayerName { get; set; }
        public decimal Amount { get; set; }
        public int Currency { get; set; }
        public string TxnDateTime { get; set; }
        public int PaymentMethod { get; set; }
        public long OrderId { get; set; }
    }
    
    public class GetLastOrderExReq : InvoiceIntegrationRequestBase
    {
        public long TerminalId { get; set; }
    }
}
