// Stands in for the Invoice Cloud platform: one payment of a pay-link order.
using System;

namespace Stubs.InvoiceCloud
{
    public class OrderPayment
    {
        public string PaymentRefNumber { get; set; }
        public string Source { get; set; }
        public string ReceiptNo { get; set; }
        public string PaymentMethod { get; set; }
        public long? BraroNiaRefNo { get; set; }
        public decimal Amount { get; set; }
        public DateTime PaidOn { get; set; }
    }
}
