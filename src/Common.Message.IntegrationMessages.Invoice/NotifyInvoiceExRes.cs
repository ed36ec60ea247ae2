/*
 * Result of an invoice payment notification: reference numbers, receipt and display text, and the
 * invoice amount, fees and total as separate decimals that nothing in this type ties together.
 */
using System.Collections.Generic;

namespace Common.Message.IntegrationMessages.Invoice
{
    public class NotifyInvoiceExRes : InvoiceIntegrationResponseBase
    {
        public string ReferenceNumber { get; set; }
        public string ExtraInformation { get; set; }
        public string InvoiceNumber { get; set; }
        public string SMSReceipt { get; set; }
        public string DisplayData { get; set; }
        public List<Message.CubeMessages.PayLink.InvoiceDisplayData> DisplayInfo { get; set; }
        public decimal InvoiceAmount { get; set; }
        public decimal InvoiceFees { get; set; }
        public decimal InvoiceTotalAmount { get; set; }
    }
}
