/*
 * Result of a pay-on-delivery request, which returns a numeric Id with the payer's name and
 * address.
 */
namespace Common.Message.IntegrationMessages.Invoice
{
    public class PayOnDeliveryExternalResponse : InvoiceIntegrationResponseBase
    {
        public long Id { get; set; }
        public string PayerName { get; set; }
        public string PayerAddress { get; set; }
    }
}
