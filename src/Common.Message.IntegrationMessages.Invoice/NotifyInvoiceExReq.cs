/*
 * Messages for reporting an invoice payment and for fetching a biller's setup. NotifyInvoiceExReq
 * reports one payment with its amount, references, status code and payment method, plus the same
 * field and service lists that FetchInvoiceExReq sends. FetchBillerReq asks for a merchant's
 * biller definition by version, optionally including cash-out services. FetchBillerRes returns the
 * services, each with its own nested fields, along with a list of payment methods.
 */
using System.Collections.Generic;

namespace Common.Message.IntegrationMessages.Invoice
{
    public class NotifyInvoiceExReq : InvoiceIntegrationRequestBase
    {
        public string MerchantId { get; set; }
        public long ServiceId { get; set; }
        public List<FieldExData> Fields { get; set; }
        public string TerminalId { get; set; }
        public decimal Amount { get; set; }
        public string Currency { get; set; }
        public string TransactionRefNo { get; set; }
        public string ReceiptNo { get; set; }
        public int StatusCode { get; set; }
        public InvoicePaymentMethod PaymentMethod { get; set; }
        /// <summary>
        /// This is a non-nullable long, so an absent reference is sent as 0.
        /// </summary>
        public long BraroNiaRefNo { get; set; }
        public string InvoiceNumber { get; set; }
        public string CheqNum { get; set; }
        public string SystemTraceNum { get; set; }
        public bool IsLocalInvoice { get; set; }
        public long BillerId { get; set; }
        public List<ServiceExData> Services { get; set; }
        public string ReceiptToken { get; set; }
    }

    public class FetchBillerRes : InvoiceIntegrationResponseBase
    {
        public string FlowMask { get; set; }
        public long AccountFieldId { get; set; }
        public string Version { get; set; }
        public List<ServiceExData> Services { get; set; }
        public List<PaymentExternalData> Payments {get;set;}
        public bool IsCashOutServices { get; set; }
    }

    public class ServiceExData
    {
        public long Id { get; set; }
        /// <summary>
        /// ParentId is nullable, so a service can have no parent or point at another service by Id.
        /// </summary>
        public long? ParentId { get; set; }
        public string Name { get; set; }
        public decimal Amount { get; set; }
        public bool AutoNotify { get; set; }
        public bool AutoPay { get; set; }
        /// <summary>
        /// Name-based serializers use the property name Fileds as the key, so renaming it changes
        /// the message format.
        /// </summary>
        public List<FieldExData> Fileds { get; set; }
    }

    public class FieldExData
    {
        public long Id { get; set; }
        public string PlaceHolder { get; set; }
        public string FieldName { get; set; }
        public string DataType { get; set; }
        public string SubType { get; set; }
        public int Order { get; set; }
        public string Value { get; set; }
        public bool Required { get; set; }
        /// <summary>
        /// Regex is carried as plain text, and nothing in this type applies it to Value.
        /// </summary>
        public string Regex { get; set; }
    }

    public class PaymentExternalData
    {
        public int Id { get; set; }
        public string Method { get; set; }
    }

    public class FetchBillerReq : InvoiceIntegrationRequestBase
    {
        public string MerchantId { get; set; }
        public string Version { get; set; }
        public bool GetCashOutServices { get; set; }
    }
}
