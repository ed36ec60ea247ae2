/*
 * Request and response for voiding an invoice payment. The request names the merchant, terminal
 * and amount along with the payment's references, and includes an OnlyApplyBusinessRoles switch.
 * The response returns reference numbers and extra information.
 */
namespace Common.Message.IntegrationMessages.Invoice
{
    public class VoidInvoicePaymentExReq : InvoiceIntegrationRequestBase
    {
        /// <summary>
        /// MerchantId is a long here, but a string on NotifyInvoiceExReq and a decimal on the order
        /// requests.
        /// </summary>
        public long MerchantId { get; set; }
        public string TerminalId { get; set; }
        public decimal Amount { get; set; }
        public string Currency { get; set; }
        public string TransactionRefNo { get; set; }
        public string NetworkReferenceNumber { get; set; }
        public InvoicePaymentMethod PaymentMethod { get; set; }
        /// <summary>
        /// This is non-nullable, so an absent reference is sent as 0.
        /// </summary>
        public long BraroNiaRefNo { get; set; }
        public string InvoiceNumber { get; set; }
        public string CheqNum { get; set; }
        public string SystemTraceNum { get; set; }
        public bool OnlyApplyBusinessRoles { get; set; }
    }
    
    public class VoidInvoicePaymentExRes : InvoiceIntegrationResponseBase
    {
        public string ReferenceNumber { get; set; }
        public string ExtraInformation { get; set; }
        public string InvoiceNumber { get; set; }
        public string Reference1 { get; set; }
        public string Reference2 { get; set; }
        public string Reference3 { get; set; }
    }
}
