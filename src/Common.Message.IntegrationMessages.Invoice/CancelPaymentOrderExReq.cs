/*
 * Names an order both by its numeric OrderId and by its OrderKey, and carries an
 * OrderPaymentStatus value.
 */
namespace Common.Message.IntegrationMessages.Invoice
{
    public class CancelPaymentOrderExReq : InvoiceIntegrationRequestBase
    {
        public long OrderId { get; set; }
        public string OrderKey { get; set; }
        public OrderPaymentStatus Status { get; set; }
    }
}
