// Stands in for the Invoice Cloud platform: a pay-link order as InitiateOrder told it, with its payments and state.
using System;
using System.Collections.Generic;

namespace Stubs.InvoiceCloud
{
    public class Order
    {
        /// <summary>The order statuses, as the program's OrderPaymentStatus numbers them.</summary>
        public static readonly string[] StatusNames = { "NotPaid", "Paid", "Cancelled", "PayOnDelivery", "Executing", "PartiallyPaid" };

        public const int NotPaid = 0, Paid = 1, Cancelled = 2, PartiallyPaid = 5;

        public long Id { get; set; }
        public string OrderKey { get; set; }
        public long TerminalId { get; set; }
        public decimal MerchantId { get; set; }
        public string MerchantName { get; set; }
        public string PayerName { get; set; }
        public string BillerRefNumber { get; set; }
        public decimal Amount { get; set; }
        public int Currency { get; set; }
        public int PaymentMethod { get; set; }
        public int NotificationMethod { get; set; }
        public string NotificationValue { get; set; }
        public string CallBackURL { get; set; }
        public string TerminalPublicKey { get; set; }
        public int MaxNumberOfPayment { get; set; }
        public int Status { get; set; }
        public DateTime InsertionDate { get; set; }
        public string ExpiryDateTime { get; set; }
        public string PreferredDate { get; set; }
        public string PayerAddress { get; set; }
        public string Notes { get; set; }
        public string Description { get; set; }
        public DateTime? OpenedOn { get; set; }
        public DateTime? LastSeen { get; set; }
        public int Reminders { get; set; }
        public List<OrderPayment> Payments { get; } = new List<OrderPayment>();

        public string StatusName => Status >= 0 && Status < StatusNames.Length ? StatusNames[Status] : Status.ToString();

        /// <summary>Whether the order's expiry time (when it has one) is past.</summary>
        public bool IsExpired => DateTime.TryParse(ExpiryDateTime, System.Globalization.CultureInfo.InvariantCulture,
            System.Globalization.DateTimeStyles.None, out DateTime expiry) && expiry < DateTime.Now;
    }
}
