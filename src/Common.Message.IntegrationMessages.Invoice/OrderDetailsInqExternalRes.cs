/*
 * Request and response for reading an order's details. The request carries the POID, OrderId,
 * MerchantId and mobile number, plus switches for expired orders and visit logging. The response
 * returns the full order record, from merchant and payer through payment counts and status to
 * timestamps.
 */
namespace Common.Message.IntegrationMessages.Invoice
{
    public class OrderDetailsInqExternalReq : InvoiceIntegrationRequestBase
    {
        public string POID { get; set; }
        public long OrderId { get; set; }
        public string MobileNumber { get; set; }
        public string VisitorDomain { get; set; }
        /// <summary>
        /// This is a nullable int, so null is a separate state from 0, unlike the non-nullable
        /// PaymentMethod on the response.
        /// </summary>
        public int? PaymentMethodFromLightBox { get; set; }
        public long MerchantId { get; set; }
        public bool IncludeExpired { get; set; }
        public bool IgnoreVisitLog { get; set; }
        public string PrivoraCode { get; set; }
    }

    public class OrderDetailsInqExternalRes : InvoiceIntegrationResponseBase
    {
        public long Id { get; set; }
        /// <summary>
        /// TerminalId and MerchantId are strings here, though InitiateOrderExternalReq sends them
        /// as long and decimal, so they must be parsed before comparing.
        /// </summary>
        public string TerminalId { get; set; }
        public string MerchantId { get; set; }
        public string MerchantName { get; set; }
        public string PayerName { get; set; }
        public string BillerRefNumber { get; set; }
        public decimal Amount { get; set; }
        public int Currency { get; set; }
        public int PaymentMethod { get; set; }
        public int NotificationMethod { get; set; }
        public string NotificationValue { get; set; }
        public bool IsPaid { get; set; }
        public string CallBackURL { get; set; }
        public string TerminalPublicKey { get; set; }
        /// <summary>
        /// OrderStatus is a numeric code here, whereas OrderStatusInqExRes gives the status both as
        /// text and as an int OrderStatusCode.
        /// </summary>
        public int OrderStatus { get; set; }
        public string OrderKey { get; set; }
        public int MaxNumberOfPayment { get; set; }
        public int NumberOfPayment { get; set; }
        public string PreferredDate { get;  set; }
        public string PayerAddress { get; set; }
        /// <summary>
        /// All the timestamps are strings whose format is set by the sender.
        /// </summary>
        public string OpenedOn { get; set; }
        public string InsertionDate { get; set; }
        public string ExpiryDateTime { get; set; }
        public string CreationTime { get; set; }
        public string Notes { get; set; }
        public string Description { get; set; }
        public string LastSeen { get; set; }
        public string PrivoraCode { get; set; }
    }
}
