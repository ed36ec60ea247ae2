/*
 * Request and response for fetching invoices through the invoice integration. FetchInvoiceExReq
 * names the merchant, service, biller and terminal, passes field values and optional services, and
 * asks for a page through CurrentPage and PageSize. FetchInvoiceExRes returns a list of
 * InvoiceExData together with account details, references and TotalCount. Each InvoiceExData
 * carries the amounts, dates, payment flags and display info for one invoice.
 */
using System;
using System.Collections.Generic;

namespace Common.Message.IntegrationMessages.Invoice
{
    public class FetchInvoiceExReq : InvoiceIntegrationRequestBase
    {
        public string MerchantId { get; set; }
        public long ServiceId { get; set; }
        /// <summary>
        /// Uses the same FieldExData type as the field lists nested under each ServiceExData.
        /// </summary>
        public List<FieldExData> Fields { get; set; }
        public string TerminalId { get; set; }
        public string InvoiceNumber { get; set; }
        public bool ApplyBusinessRoles { get; set; }
        public decimal Amount { get; set; }
        public List<ServiceExData> Services { get; set; }
        public int CurrentPage { get; set; }
        public int PageSize { get; set; }
        public bool GetFirstService { get; set; }
        public long BillerId { get; set; }
        public bool IsLocalInvoice { get; set; }
    }

    public class FetchInvoiceExRes : InvoiceIntegrationResponseBase
    {
        public List<InvoiceExData> Invoices { get; set; }
        public string AccountName { get; set; }
        public string AccountEmail { get; set; }
        public string AccountMobileNumber { get; set; }
        public string Reference1 { get; set; }
        public string Reference2 { get; set; }
        public string Reference3 { get; set; }
        public int TotalCount { get; set; }
        public long ServiceId { get; set; }
        public decimal AggregatorCommission { get; set; }
        /// <summary>
        /// Shares the PayLink InvoiceDisplayData type with the DisplayInfo list on each invoice.
        /// </summary>
        public List<Message.CubeMessages.PayLink.InvoiceDisplayData> AccountDisplayInfo { get; set; }
    }

    public class InvoiceExData
    {
        public string InvoiceNo { get; set; }
        public decimal Amount { get; set; }
        public string Currency { get; set; }
        /// <summary>
        /// Currency is text and CurrencyCode is a number; both are carried, and nothing here keeps
        /// them consistent.
        /// </summary>
        public long CurrencyCode { get; set; }
        /// <summary>
        /// DueDate is a non-nullable DateTime, so a missing due date reads as DateTime.MinValue,
        /// whereas IssueDate can be null.
        /// </summary>
        public DateTime DueDate { get; set; }
        public DateTime? IssueDate { get; set; }
        public bool AllowPartialPayment { get; set; }
        public string DisplayData { get; set; }
        public string Title { get; set; }
        public string ValidationMsg { get; set; }
        public bool IsPaid { get; set; }
        public decimal InvoiceAmount { get; set; }
        public decimal InvoiceFees { get; set; }
        public List<Message.CubeMessages.PayLink.InvoiceDisplayData> DisplayInfo { get; set; }

    }
}
