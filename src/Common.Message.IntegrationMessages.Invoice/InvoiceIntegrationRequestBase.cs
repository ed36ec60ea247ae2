/*
 * Common fields shared by the invoice requests in this namespace: an hmac value, a transaction
 * time string and the client ID.
 */
namespace Common.Message.IntegrationMessages.Invoice
{
    public class InvoiceIntegrationRequestBase
    {
        public string hmac { get; set; }
        public string TxnDateTime { get; set; }
        public string ClientId { get; set; }
    }
}
