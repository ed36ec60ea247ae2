/*
 * Carries pay-on-delivery details for an order given by a string OrderId: the payer's name and
 * address, a preferred date string and a notification value.
 */
namespace Common.Message.IntegrationMessages.Invoice
{
    public class PayOnDeliveryExternalRequest : InvoiceIntegrationRequestBase
    {
        public string OrderId { get; set; }
        public string PayerName { get; set; }
        public string PreferredDate { get; set; }
        public string PayerAddress { get; set; }
        public string NotificationValue { get; set; }
    }
}
