/*
 * Request and response for creating a payment order through the invoice integration. The request
 * carries the terminal and merchant, the payer and amount, date-times as strings, notification
 * settings, payment channel flags and page links. The response returns the new order's ID, URL and
 * reference ID, an ISO QR value and MaxNumberOfPayment.
 */
namespace Common.Message.IntegrationMessages.Invoice
{
    public class InitiateOrderExternalReq : InvoiceIntegrationRequestBase
    {
        public long TerminalId { get; set; }
        public decimal MerchantId { get; set; }
        public string PayerName { get; set; }
        public string BillerRefNumber { get; set; }
        public decimal Amount { get; set; }
        public int Currency { get; set; }
        /// <summary>
        /// These date-times are strings, so their format is agreed between sender and receiver and
        /// is not checked here.
        /// </summary>
        public string InsertionDateTime { get; set; }
        public string ExpiryDateTime { get; set; }
        /// <summary>
        /// PaymentMethod and NotificationMethod are plain ints, whereas OrderPaymentStatus below is
        /// an enum.
        /// </summary>
        public int PaymentMethod { get; set; }
        public int NotificationMethod { get; set; }
        public string NotificationValue { get; set; }
        public string CallBackURL { get; set; }
        public bool IsCubeRequest { get; set; }
        public string MerchantName { get; set; }
        public string TerminalPublicKey { get; set; }
        public int MaxNumberOfPayment { get; set; }
        public string SMSSenderName { get; set; }
        public string EmailSenderAddress { get; set; }
        /// <summary>
        /// IsTahweel, IsmVisa and IsCard are independent flags, so more than one can be true at the
        /// same time.
        /// </summary>
        public bool IsTahweel { get; set; }
        public bool IsmVisa { get; set; }
        public bool IsCard { get; set; }
        public string PreferredDate { get; set; }
        public OrderPaymentStatus OrderPaymentStatus { get; set; }
        public string PayerAddress { get; set; }
        public string Notes { get; set; }
        public string Description { get; set; }
        public string BankURL { get; set; }
        public string MerchantPayLinkUrl { get; set; }
        public bool IsFromQRLink { get; set; }
    }

    public class InitiateOrderExternalRes : InvoiceIntegrationResponseBase
    {
        /// <summary>
        /// The order identifiers come back as strings, but GetOrderReq and OrderStatusInqExReq take
        /// OrderId as a long, so callers must parse them first.
        /// </summary>
        public string OrderId { get;  set; }
        public string OrderURL { get; set; }
        public string OrderRefId { get; set; }
        public string ISOQR { get; set; }
        public int MaxNumberOfPayment { get; set; }

    }
}
