/*
 * Asks for an order's status by numeric ID. The response reports whether the order is paid, its
 * status as text and as a code, the transaction reference and source, and the order's key,
 * currency and merchant reference.
 */
namespace Common.Message.IntegrationMessages.Invoice
{
    public class OrderStatusInqExReq: InvoiceIntegrationRequestBase
    {
        public long OrderId { get; set; }
    }

    public class OrderStatusInqExRes : InvoiceIntegrationResponseBase
    {
        public bool IsPaid { get; set; }
        public string OrderStatus { get; set; }
        public int OrderStatusCode { get; set; }
        public string TransactionRefNo { get; set; }
        public string BraroNiaTxnSource { get;  set; }
        public string OrderKey { get; set; }
        public int OrderCurrency { get; set; }
        public string MerchantReference { get; set; }
    }
}
