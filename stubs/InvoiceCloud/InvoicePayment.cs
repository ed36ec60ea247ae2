// Stands in for the Invoice Cloud platform: a payment of a bill that a merchant's terminal notified (NotifyInvoice).
using System;

namespace Stubs.InvoiceCloud
{
    public class InvoicePayment
    {
        public int Id { get; set; }
        public string ReferenceNumber { get; set; }
        public string TransactionRefNo { get; set; }
        public string MerchantId { get; set; }
        public string TerminalId { get; set; }
        public string InvoiceNo { get; set; }
        public long ServiceId { get; set; }
        public string AccountName { get; set; }
        public string AccountNumber { get; set; }
        public decimal Amount { get; set; }
        public decimal Fees { get; set; }
        public int CurrencyCode { get; set; }
        public int PaymentMethod { get; set; }
        public DateTime PaidOn { get; set; }

        public string Receipt => string.Format("Invoice {0} of {1}: paid {2:0.00} ({3}) on {4:yyyy/MM/dd HH:mm}, reference {5}",
            InvoiceNo, AccountName ?? AccountNumber, Amount, CurrencyCode, PaidOn, ReferenceNumber);
    }
}
