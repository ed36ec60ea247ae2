// Stands in for the Invoice Cloud platform: a bill a biller issued on the platform, and what has been paid of it.
using System;

namespace Stubs.InvoiceCloud
{
    public class Invoice
    {
        public string InvoiceNo { get; set; }
        public string MerchantId { get; set; }
        public long ServiceId { get; set; }
        public string AccountNumber { get; set; }
        public string AccountName { get; set; }
        public string AccountEmail { get; set; }
        public string AccountMobileNumber { get; set; }
        public decimal Amount { get; set; }
        public decimal Fees { get; set; }
        public int CurrencyCode { get; set; }
        public string Currency { get; set; }
        public DateTime IssueDate { get; set; }
        public DateTime DueDate { get; set; }
        public bool AllowPartialPayment { get; set; }
        public string Title { get; set; }
        public decimal PaidAmount { get; set; }

        public decimal Remaining => Amount - PaidAmount;

        public bool IsPaid => PaidAmount >= Amount;
    }
}
