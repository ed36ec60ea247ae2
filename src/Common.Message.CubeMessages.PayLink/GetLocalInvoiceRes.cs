/*
 * Response describing one invoice: the account holder's contact details, invoice number, amount
 * and currency, dates, merchant and terminal ids, logo, and whether it is paid or allows partial
 * payment.
 */
using System.Runtime.Serialization;
using System;

namespace Common.Message.CubeMessages.PayLink
{
    [DataContract]
    public class GetLocalInvoiceRes : PayLinkResponseBase
    {
        [DataMember]
        public string AccountName { get; set; }
        [DataMember]
        public string AccountReference { get; set; }
        [DataMember]
        public string AccountEmail { get; set; }
        [DataMember]
        public string AccountMobileNumber { get; set; }
        [DataMember]
        public string InvoiceNo { get; set; }
        [DataMember]
        public decimal Amount { get; set; }
        /// <summary>
        /// Currency is carried both as a string and as a numeric CurrencyCode.
        /// </summary>
        [DataMember]
        public string Currency { get; set; }
        [DataMember]
        public int CurrencyCode { get; set; }
        /// <summary>
        /// Both dates are nullable, so an invoice may come back with no due date or issue date. The
        /// System import is there for DateTime.
        /// </summary>
        [DataMember]
        public DateTime? DueDate { get; set; }
        [DataMember]
        public DateTime? IssueDate { get; set; }
        [DataMember]
        public bool AllowPartialPayment { get; set; }
        [DataMember]
        public string Address { get; set; }
        [DataMember]
        public string MerchantName { get; set; }
        [DataMember]
        public string MerchantId { get; set; }
        [DataMember]
        public string TerminalId { get; set; }
        [DataMember]
        public bool IsPaid { get; set; }
        [DataMember]
        public string MerchantLogo { get; set; }
    }
}
