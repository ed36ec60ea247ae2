/*
 * Request contract for paying an invoice. It carries the amount, payment method, payment reference
 * and transaction id, invoice and cheque numbers, mobile number and a list of services. Each
 * ServiceDataRec gives a service id, name, amount, auto-notify and auto-pay flags, and its field
 * records.
 */
using Common.Message.IntegrationMessages.Invoice;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Common.Message.CubeMessages.PayLink
{
    [DataContract]
    public class PayInvoiceReq: PayLinkRequestBase
    {
        [DataMember]
        public decimal Amount { get; set; }
        [DataMember]
        public InvoicePaymentMethod PaymentMethod { get; set; }
        [DataMember]
        public string PaymentReference { get; set; }
        [DataMember]
        public string PaymentTxnId { get; set; }
        [DataMember]
        public string InvoiceNo { get; set; }
        [DataMember]
        public string CheqNum { get; set; }
        [DataMember]
        public List<ServiceDataRec> Services { get; set; }
        [DataMember]
        public string MobileNo { get; set; }
    }
    /// <summary>
    /// ServiceDataRec has no DataContract attribute, so its public properties, Fields included, are
    /// serialized under default rules rather than by opt-in DataMember marks.
    /// </summary>
    public class ServiceDataRec
    {
        public long Id { get; set; }
        public string Name { get; set; }
        public decimal Amount { get; set; }
        public bool AutoNotify { get; set; }
        public bool AutoPay { get; set; }
        public List<FieldRecBase> Fields { get; set; }
    }
}
