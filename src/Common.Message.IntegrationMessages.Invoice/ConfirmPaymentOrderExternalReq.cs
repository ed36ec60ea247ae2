/*
 * Confirms payment of an order through the invoice integration, carrying the order and payment
 * references on top of the base hmac, time and client ID. The response adds nothing to the base
 * Success, Message and ErrorTicket fields.
 */
namespace Common.Message.IntegrationMessages.Invoice
{
    public class ConfirmPaymentOrderExternalReq : InvoiceIntegrationRequestBase
    {
        public string OrderId { get; set; }
        public long OrderRefId { get; set; }
        public string PaymentRefNumber { get; set; }
        public string BraroNiaTxnSource { get; set; }
        public string MerchantEmail { get; set; }
        public string ReceiptNo { get; set; }
        public string PaymentMethod { get; set; }
        /// <summary>
        /// This is nullable, unlike BraroNiaRefNo on the notify and void requests, so a missing
        /// reference arrives as null rather than 0.
        /// </summary>
        public long? BraroNiaRefNo { get;  set; }
    }

    public class ConfirmPaymentOrderExternalRes : InvoiceIntegrationResponseBase
    {
    }
}
