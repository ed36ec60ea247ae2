/*
 * Result of an orders search: a list of PaymentOrderSearchModel rows together with totals by
 * payment state. Each row carries the order's key, amount, payer, status as both text and ID, and
 * payment counts. It also carries an attached file's path, name and description, plus the currency
 * and DecimalFraction.
 */
using System;
using System.Collections.Generic;

namespace Common.Message.IntegrationMessages.Invoice
{
    public class OrdersSearchExRes : InvoiceIntegrationResponseBase
    {
        public List<PaymentOrderSearchModel> OrdersList { get; set; }
        /// <summary>
        /// The totals are split into paid, partially paid and due, and each state pairs an int
        /// count with a decimal sum.
        /// </summary>
        public int  TotalCount { get; set; }
        public int TotalPaidCount { get; set; }
        public decimal TotalPaidAmount { get; set; }
        public int TotalPartiallyPaidCount { get; set; }
        public decimal TotalPartiallyPaidAmount { get; set; }
        public int TotalDueCount { get; set; }
        public decimal TotalDueAmount { get; set; }
    }

    public class PaymentOrderSearchModel
    {
        /// <summary>
        /// Id is an int here, while InitiateOrderExternalRes returns OrderId as a string and
        /// GetOrderReq takes a long.
        /// </summary>
        public int Id { get; set; }
        public DateTime InsertionDateTime { get; set; }
        public string OrderKey { get; set; }
        public decimal Amount { get; set; }
        public string BillerRefNumber { get; set; }
        public string PayerName { get; set; }
        public string OrderStatus { get; set; }
        public int OrderStatusId { get; set; }
        public string PaymentMethod { get; set; }
        public DateTime? DateTimeFirstlyOpened { get; set; }
        public long? TerminalId { get; set; }
        public int NumberOfPayment { get; set; }
        public int MaxNumberOfPayment { get; set; }
        /// <summary>
        /// FormatedAmount is display text kept beside the decimal Amount, and this type does not
        /// keep the two in step.
        /// </summary>
        public string FormatedAmount { get; set; }
        public string FilePath { get; set; }
        public string FileName { get; set; }
        public string FileDescription { get; set; }
        public string Currency { get; set; }
        public int DecimalFraction { get; set; }
    }
}
