/*
 * Result and query types for searching payments. InvoicePaymentsSearchExRes returns a list of
 * invoice payments with a total count. OrderPaymentsSearchExReq asks by Id and merchant, and
 * OrderPaymentsSearchExRes returns the matches as PaymentOrderTransactionSearchModel rows.
 */
using System.Collections.Generic;

namespace Common.Message.IntegrationMessages.Invoice
{
    public class InvoicePaymentsSearchExRes: InvoiceIntegrationResponseBase
    {
        public List<InvoicePaymentsSearchExModel> InvoicePaymentsSearchList { get; set; }
        public int TotalCount { get; set; }
    }

    public class InvoicePaymentsSearchExModel
    {
        public int Id { get; set; }
        public System.DateTime PaidDate { get; set; }
        public decimal Amount { get; set; }
        public string SystemReferenceNumber { get; set; }
        public string NetworkReferenceNumber { get; set; }
        /// <summary>
        /// PaymentMethod is an int here but a string on PaymentOrderTransactionSearchModel, so the
        /// two models cannot be mapped by a plain property copy.
        /// </summary>
        public int PaymentMethod { get; set; }
        public long Currency { get; set; }
        /// <summary>
        /// InvoiceNumber is a long here while the other invoice messages carry it as a string, so
        /// this model can hold only numeric invoice numbers.
        /// </summary>
        public long InvoiceNumber { get; set; }
        public string ExtraInformation { get; set; }
        public string AccountName { get;  set; }
        public string AccountNumber { get; set; }
    }

    public class OrderPaymentsSearchExReq : InvoiceIntegrationRequestBase
    {
        public int Id { get; set; }
        public decimal MerchantId { get; set; }
    }

    public class OrderPaymentsSearchExRes : InvoiceIntegrationResponseBase
    {
        public int Id { get;  set; }
        public List<PaymentOrderTransactionSearchModel> OrderPaymentsList { get; set; }
    }

    public class PaymentOrderTransactionSearchModel
    {
        public decimal Amount { get; set; }
        public string PaidThrough { get; set; }
        public string NetworkReferenceNumber { get; set; }
        public string PaymentMethod { get; set; }
        /// <summary>
        /// CurrencyId is nullable, and FormattedAmount holds display text beside the raw decimal
        /// Amount.
        /// </summary>
        public int? CurrencyId { get; set; }
        public string FormattedAmount { get; set; }
    }
}
