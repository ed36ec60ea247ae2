/*
 * Looks up an order by its numeric ID through the invoice integration; the response returns the
 * OrderKey alongside that ID.
 */
namespace Common.Message.IntegrationMessages.Invoice
{
    public class GetOrderReq : InvoiceIntegrationRequestBase
    {
        public long OrderId { get; set; }
    }

    public class GetOrderRes : InvoiceIntegrationResponseBase
    {
        public string OrderKey { get; set; }
        public long OrderId { get; set; }
    }
}
