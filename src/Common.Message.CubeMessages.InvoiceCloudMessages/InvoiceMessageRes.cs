/*
 * Declares the serialized request and response contracts for invoice lookups, invoice and order
 * payment notices, order status and cancellation, and biller service listings. Each request
 * derives from CubeRequestBase and each response from CubeResponseBase, and item types such as
 * ServiceData, FieldData and InvoiceData travel inside their lists. No type holds behaviour; what
 * goes on the wire is decided entirely by the DataMember settings. EmitDefaultValue = false drops
 * a member holding its type's default (null, 0, false or the enum's zero member), and IsRequired =
 * false lets a payload lacking it still deserialize with that default restored. A bare
 * [DataMember] writes the member even when null or zero.
 */
using Common.Message.IntegrationMessages.Invoice;
using Framework.Definitions.Cube;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Common.Message.CubeMessages.InvoiceCloudMessages
{
    /// <summary>
    /// No Name is set on the contract, so under DataContractSerializer the class name is the
    /// contract name, and renaming the class changes what the other side expects.
    /// </summary>
    [DataContract]
    public class SearchInvoiceTransactionsRes : CubeResponseBase
    {
        /// <summary>
        /// MWActionCode and MWMessage recur with these same settings on several responses in this
        /// namespace; a null value is simply absent from the payload.
        /// </summary>
        [DataMember(EmitDefaultValue = false, IsRequired = false)]
        public string MWActionCode { get; set; }
        [DataMember(EmitDefaultValue = false, IsRequired = false)]
        public string MWMessage { get; set; }
        [DataMember(EmitDefaultValue = false, IsRequired = false)]
        public List<TransactionItem> TransactionSearchList { get; set; }
        [DataMember(EmitDefaultValue = false, IsRequired = false)]
        public string TotalCount { get; set; }
        [DataMember(EmitDefaultValue = false, IsRequired = false)]
        public string TotalAmount { get; set; }

    }

    [DataContract]
    public class GetMerchantInvoiceBalanceReq : CubeRequestBase
    {
        /// <summary>
        /// Unlike the other members of this request, a bare [DataMember] writes the terminal id
        /// even when it is null, though a payload without it still deserializes.
        /// </summary>
        [DataMember]
        public string CardAcceptorTerminalID { get; set; }
        [DataMember(EmitDefaultValue = false, IsRequired = false)]
        public string CardAcceptorIDcode { get; set; }
        [DataMember(EmitDefaultValue = false, IsRequired = false)]
        public string SecureHash { get; set; }
        [DataMember(EmitDefaultValue = false, IsRequired = false)]
        public string DateTimeLocalTrxn { get; set; }
        [DataMember(EmitDefaultValue = false, IsRequired = false)]
        public string RequestLanguage { get; set; }

    }

    /// <summary>
    /// Same members and attribute settings as GetMerchantInvoiceBalanceReq, but a separate type
    /// with its own contract name, so a change to one does not carry over to the other.
    /// </summary>
    [DataContract]
    public class GetLastInvoiceTransactionReq : CubeRequestBase
    {
        [DataMember]
        public string CardAcceptorTerminalID { get; set; }
        [DataMember(EmitDefaultValue = false, IsRequired = false)]
        public string CardAcceptorIDcode { get; set; }
        [DataMember(EmitDefaultValue = false, IsRequired = false)]
        public string SecureHash { get; set; }
        [DataMember(EmitDefaultValue = false, IsRequired = false)]
        public string DateTimeLocalTrxn { get; set; }
        [DataMember(EmitDefaultValue = false, IsRequired = false)]
        public string RequestLanguage { get; set; }

    }

    /// <summary>
    /// Optional strings sit beside three decimals that are always written.
    /// </summary>
    [DataContract]
    public class GetMerchantInvoiceBalanceRes : CubeResponseBase
    {
        [DataMember(EmitDefaultValue = false, IsRequired = false)]
        public string MWActionCode { get; set; }
        [DataMember(EmitDefaultValue = false, IsRequired = false)]
        public string MWMessage { get; set; }
        [DataMember(EmitDefaultValue = false, IsRequired = false)]
        public string DisplayData { get; set; }
        /// <summary>
        /// These decimals use a bare [DataMember], so a zero balance is sent as an explicit 0
        /// instead of being dropped.
        /// </summary>
        [DataMember]
        public decimal AvailableBalance { get; set; }
        [DataMember]
        public decimal AvaliableCreditLimit { get; set; }
        [DataMember]
        public decimal CreditDue { get; set; }
    }

    [DataContract]
    public class GetLastInvoiceTransactionRes : CubeResponseBase
    {
        [DataMember(EmitDefaultValue = false, IsRequired = false)]
        public string MWActionCode { get; set; }
        [DataMember(EmitDefaultValue = false, IsRequired = false)]
        public string MWMessage { get; set; }
        [DataMember(EmitDefaultValue = false, IsRequired = false)]
        public string DisplayData { get; set; }
    }

    [DataContract]
    public class CancelPaymentOrderReq : CubeRequestBase
    {
        [DataMember(EmitDefaultValue = false, IsRequired = false)]
        public long OrderId { get; set; }

        [DataMember(EmitDefaultValue = false, IsRequired = false)]
        public string OrderKey { get; set; }

        [DataMember(EmitDefaultValue = false, IsRequired = false)]
        public OrderPaymentStatus Status { get; set; }

        [DataMember(EmitDefaultValue = false, IsRequired = false)]
        public string HMAC { get; set; }

        [DataMember(EmitDefaultValue = false, IsRequired = false)]
        public string TxnDateTime { get; set; }

        [DataMember(EmitDefaultValue = false, IsRequired = false)]
        public string RequestLanguage { get; set; }
    }

    [DataContract]
    public class CancelPaymentOrderRes : CubeResponseBase
    {
        /// <summary>
        /// A false Success is omitted and reads back as false, the bool default, so only true ever
        /// appears in the payload.
        /// </summary>
        [DataMember(EmitDefaultValue = false, IsRequired = false)]
        public bool Success { get; set; }

        [DataMember(EmitDefaultValue = false, IsRequired = false)]
        public string Message { get; set; }
    }

    [DataContract]
    public class NotifyOrderPaymentReq : CubeRequestBase
    {
        /// <summary>
        /// Carries the same terminal, hash, time and language members as the balance and
        /// last-transaction requests, plus the order and payment details.
        /// </summary>
        [DataMember]
        public string CardAcceptorTerminalID { get; set; }
        [DataMember(EmitDefaultValue = false, IsRequired = false)]
        public string CardAcceptorIDcode { get; set; }
        [DataMember(EmitDefaultValue = false, IsRequired = false)]
        public string SecureHash { get; set; }
        [DataMember(EmitDefaultValue = false, IsRequired = false)]
        public string DateTimeLocalTrxn { get; set; }
        [DataMember(EmitDefaultValue = false, IsRequired = false)]
        public string RequestLanguage { get; set; }
        [DataMember(EmitDefaultValue = false, IsRequired = false)]
        public long OrderId { get; set; }
        [DataMember(EmitDefaultValue = false, IsRequired = false)]
        public InvoicePaymentMethod PaymentMethod { get; set; }
        [DataMember(EmitDefaultValue = false, IsRequired = false)]
        public long AmountTrxn { get; set; }
    }

    [DataContract]
    public class NotifyOrderPaymentRes : CubeResponseBase
    {
        [DataMember(EmitDefaultValue = false, IsRequired = false)]
        public string MWActionCode { get; set; }
        [DataMember(EmitDefaultValue = false, IsRequired = false)]
        public string MWMessage { get; set; }
        /// <summary>
        /// ReferenceNumber is null-omitted like the other strings, so a response without one
        /// carries no such member.
        /// </summary>
        [DataMember(EmitDefaultValue = false, IsRequired = false)]
        public string ReferenceNumber { get; set; }
    }

    [DataContract]
    public class GetOrderDetailsReq : CubeRequestBase
    {
        [DataMember]
        public string CardAcceptorTerminalID { get; set; }
        [DataMember(EmitDefaultValue = false, IsRequired = false)]
        public string CardAcceptorIDcode { get; set; }
        [DataMember(EmitDefaultValue = false, IsRequired = false)]
        public string SecureHash { get; set; }
        [DataMember(EmitDefaultValue = false, IsRequired = false)]
        public string DateTimeLocalTrxn { get; set; }
        [DataMember(EmitDefaultValue = false, IsRequired = false)]
        public string RequestLanguage { get; set; }
        [DataMember(EmitDefaultValue = false, IsRequired = false)]
        public long OrderId { get; set; }
        [DataMember(EmitDefaultValue=false, IsRequired=false)]
        public string MobileNumber { get; set; }
    }

    [DataContract]
    public class GetOrderDetailsRes : CubeResponseBase
    {
        [DataMember(EmitDefaultValue = false, IsRequired = false)]
        public string MWActionCode { get; set; }
        [DataMember(EmitDefaultValue = false, IsRequired = false)]
        public string MWMessage { get; set; }
        [DataMember(EmitDefaultValue = false, IsRequired = false)]
        public string BillerRefNumber { get; set; }
        [DataMember(EmitDefaultValue = false, IsRequired = false)]
        public string AccountName { get; set; }
        [DataMember(EmitDefaultValue = false, IsRequired = false)]
        public string AmountTrxn { get; set; }
        [DataMember(EmitDefaultValue = false, IsRequired = false)]
        public string Currency { get; set; }
        [DataMember(EmitDefaultValue = false, IsRequired = false)]
        public string OrderId { get; set; }
    }

    public class InvoicePaymentsSearchReq : CubeRequestBase
    {
        [DataMember]
        public string CardAcceptorTerminalID { get; set; }
        [DataMember(EmitDefaultValue = false, IsRequired = false)]
        public string CardAcceptorIDcode { get; set; }
        [DataMember(EmitDefaultValue = false, IsRequired = false)]
        public string SecureHash { get; set; }
        [DataMember(EmitDefaultValue = false, IsRequired = false)]
        public string DateTimeLocalTrxn { get; set; }
        [DataMember(EmitDefaultValue = false, IsRequired = false)]
        public string RequestLanguage { get; set; }
        [DataMember(EmitDefaultValue = false, IsRequired = false)]
        public string DateFrom { get; set; }
        [DataMember(EmitDefaultValue = false, IsRequired = false)]
        public string DateTo { get; set; }
        [DataMember(EmitDefaultValue = false, IsRequired = false)]
        public string AccountName { get; set; }
        [DataMember(EmitDefaultValue = false, IsRequired = false)]
        public string AccountNumber { get; set; }
        [DataMember(EmitDefaultValue = false, IsRequired = false)]
        public int DisplayLength { get; set; }
        [DataMember(EmitDefaultValue = false, IsRequired = false)]
        public int DisplayStart { get; set; }
    }

    public class InvoicePaymentsSearchRes : CubeResponseBase
    {
        [DataMember(EmitDefaultValue = false, IsRequired = false)]
        public string MWActionCode { get; set; }
        [DataMember(EmitDefaultValue = false, IsRequired = false)]
        public string MWMessage { get; set; }
        [DataMember(EmitDefaultValue = false, IsRequired = false)]
        public List<InvoicePaymentsSearchModel> Transactions { get; set; }

        [DataMember(EmitDefaultValue = false, IsRequired = false)]
        public string TotalCount { get; set; }
    }

    /// <summary>
    /// This item class has no serialization attributes, and every value, amounts and dates
    /// included, is a string whose format is fixed by whoever fills it.
    /// </summary>
    public class InvoicePaymentsSearchModel
    {
        public string PaidDate { get; set; }
        public string Amount { get; set; }
        public string SysRefNum { get; set; }
        public string NetRefNum { get; set; }
        public string PaymentMethod { get; set; }
        public string Currency { get; set; }
        public string InvoiceNo { get; set; }
        public string ExtraInfo { get; set; }
        public string AccountName { get; set; }
        public string AccountNumber { get; set; }
    }
    [DataContract]
    public class OrderStatusInqReq : CubeRequestBase
    {
        [DataMember]
        public string CardAcceptorTerminalID { get; set; }
        [DataMember(EmitDefaultValue = false, IsRequired = false)]
        public string CardAcceptorIDcode { get; set; }
        [DataMember(EmitDefaultValue = false, IsRequired = false)]
        public string SecureHash { get; set; }
        [DataMember(EmitDefaultValue = false, IsRequired = false)]
        public string DateTimeLocalTrxn { get; set; }
        [DataMember(EmitDefaultValue = false, IsRequired = false)]
        public string RequestLanguage { get; set; }
        [DataMember(EmitDefaultValue = false, IsRequired = false)]
        public string OrderId { get; set; }
    }

    /// <summary>
    /// Every member has a bare [DataMember], so all six are written on each response, nulls
    /// included.
    /// </summary>
    [DataContract]
    public class OrderStatusInqRes:CubeResponseBase
    {
        [DataMember]
        public string Message { get; set; }

        [DataMember]
        public string Success { get; set; }
        [DataMember]
        public string OrderStatus { get; set; }

        [DataMember]
        public string OrderStatusCode { get; set; }
        [DataMember]
        public string TransactionRefNo { get; set; }

        [DataMember]
        public string BraroNiaTxnSource { get; set; }
    }

    /// <summary>
    /// Same members as NotifyOrderPaymentRes with DisplayData added; all are strings omitted when
    /// null.
    /// </summary>
    [DataContract]
    public class NotifyInvoiceRes : CubeResponseBase
    {
        [DataMember(EmitDefaultValue = false, IsRequired = false)]
        public string MWActionCode { get; set; }
        [DataMember(EmitDefaultValue = false, IsRequired = false)]
        public string MWMessage { get; set; }
        [DataMember(EmitDefaultValue = false, IsRequired = false)]
        public string ReferenceNumber { get; set; }
        [DataMember(EmitDefaultValue = false, IsRequired = false)]
        public string DisplayData { get; set; }
    }

    /// <summary>
    /// All members are optional strings, including Success and Amount, so a sparse response
    /// deserializes with nulls wherever members were left out.
    /// </summary>
    [DataContract]
    public class GetLastOrderRes : CubeResponseBase
    {
        [DataMember(EmitDefaultValue = false, IsRequired = false)]
        public string Success { get; set; }
        [DataMember(EmitDefaultValue = false, IsRequired = false)]
        public string Message { get; set; }
        [DataMember(EmitDefaultValue = false, IsRequired = false)]
        public string TerminalId { get; set; }
        [DataMember(EmitDefaultValue = false, IsRequired = false)]
        public string MerchantId { get; set; }
        [DataMember(EmitDefaultValue = false, IsRequired = false)]
        public string BillerRefNumber { get; set; }
        [DataMember(EmitDefaultValue = false, IsRequired = false)]
        public string PayerName { get; set; }
        [DataMember(EmitDefaultValue = false, IsRequired = false)]
        public string Amount { get; set; }
        [DataMember(EmitDefaultValue = false, IsRequired = false)]
        public string Currency { get; set; }
        [DataMember(EmitDefaultValue = false, IsRequired = false)]
        public string TxnDateTime { get; set; }
        [DataMember(EmitDefaultValue = false, IsRequired = false)]
        public string PaymentMethod { get; set; }
        [DataMember(EmitDefaultValue = false, IsRequired = false)]
        public string OrderId { get; set; }
    }

    [DataContract]
    public class GetLastOrderReq: CubeRequestBase
    {
        [DataMember]
        public string TerminalId { get; set; }

        [DataMember(EmitDefaultValue = false, IsRequired = false)]
        public string HMAC { get; set; }

        [DataMember(EmitDefaultValue = false, IsRequired = false)]
        public string TxnDateTime { get; set; }

        [DataMember(EmitDefaultValue = false, IsRequired = false)]
        public string RequestLanguage { get; set; }

    }

    /// <summary>
    /// Amount is a decimal and AmountTrxn a long; nothing in the type ties them together, and each
    /// is dropped from the payload when it is zero.
    /// </summary>
    [DataContract]
    public class NotifyInvoiceReq : CubeRequestBase
    {
        [DataMember]
        public string CardAcceptorTerminalID { get; set; }
        [DataMember(EmitDefaultValue = false, IsRequired = false)]
        public string CardAcceptorIDcode { get; set; }
        [DataMember(EmitDefaultValue = false, IsRequired = false)]
        public string SecureHash { get; set; }
        [DataMember(EmitDefaultValue = false, IsRequired = false)]
        public string DateTimeLocalTrxn { get; set; }
        [DataMember(EmitDefaultValue = false, IsRequired = false)]
        public long ServiceId { get; set; }
        [DataMember(EmitDefaultValue = false, IsRequired = false)]
        public List<FieldData> Fields { get; set; }
        [DataMember(EmitDefaultValue = false, IsRequired = false)]
        public InvoicePaymentMethod PaymentMethod { get; set; }
        [DataMember(EmitDefaultValue = false, IsRequired = false)]
        public decimal Amount { get; set; }
        [DataMember(EmitDefaultValue = false, IsRequired = false)]
        public long AmountTrxn { get; set; }
        [DataMember(EmitDefaultValue = false, IsRequired = false)]
        public string Currency { get; set; }
        [DataMember(EmitDefaultValue = false, IsRequired = false)]
        public string ReferneceNumber { get; set; }
        [DataMember(EmitDefaultValue = false, IsRequired = false)]
        public string RequestLanguage { get; set; }
        [DataMember(EmitDefaultValue = false, IsRequired = false)]
        public string InvoiceNo { get; set; }
        [DataMember(EmitDefaultValue = false, IsRequired = false)]
        public string CheqNum { get; set; }
        [DataMember(EmitDefaultValue = false, IsRequired = false)]
        public string SystemTraceNr { get; set; }

        [DataMember(EmitDefaultValue = false, IsRequired = false)]
        public List<ServiceData> Services { get; set; }

        [DataMember(EmitDefaultValue = false, IsRequired = false)]
        public string MobileNo { get; set; }
    }

    /// <summary>
    /// Shares the identifying members and the ServiceId plus Fields pair with NotifyInvoiceReq, and
    /// adds the same paging ints as InvoicePaymentsSearchReq.
    /// </summary>
    [DataContract]
    public class FetchInvoiceReq : CubeRequestBase
    {
        [DataMember]
        public string CardAcceptorTerminalID { get; set; }
        [DataMember(EmitDefaultValue = false, IsRequired = false)]
        public string CardAcceptorIDcode { get; set; }
        [DataMember(EmitDefaultValue = false, IsRequired = false)]
        public string SecureHash { get; set; }
        [DataMember(EmitDefaultValue = false, IsRequired = false)]
        public string DateTimeLocalTrxn { get; set; }
        [DataMember(EmitDefaultValue = false, IsRequired = false)]
        public long ServiceId { get; set; }
        [DataMember(EmitDefaultValue = false, IsRequired = false)]
        public List<FieldData> Fields { get; set; }
        [DataMember(EmitDefaultValue = false, IsRequired = false)]
        public string RequestLanguage { get; set; }
        [DataMember(EmitDefaultValue = false, IsRequired = false)]
        public int DisplayLength { get; set; }
        [DataMember(EmitDefaultValue = false, IsRequired = false)]
        public int DisplayStart { get; set; }
    }

    [DataContract]
    public class FetchInvoiceRes : CubeResponseBase
    {
        [DataMember(EmitDefaultValue = false, IsRequired = false)]
        public string MWActionCode { get; set; }
        [DataMember(EmitDefaultValue = false, IsRequired = false)]
        public string MWMessage { get; set; }
        [DataMember(EmitDefaultValue = false, IsRequired = false)]
        public List<InvoiceData> Invoices { get; set; }
        /// <summary>
        /// Without EmitDefaultValue = false, a null AccountName is still written as an explicit
        /// null, unlike the other members of this response.
        /// </summary>
        [DataMember(IsRequired = false)]
        public string AccountName { get; set; }
        [DataMember(EmitDefaultValue = false, IsRequired = false)]
        public string TotalCount { get; set; }
    }

    /// <summary>
    /// This item class has no serialization attributes; AllowPartialPayment is a string, not a
    /// bool, so its meaning depends on the text the producer writes.
    /// </summary>
    public class InvoiceData
    {
        public string InvoiceNo { get; set; }
        public string Amount { get; set; }
        public string AmountTrxn { get; set; }
        public string Currency { get; set; }
        public string DueDate { get; set; }
        public string AllowPartialPayment { get; set; }
        public string DisplayData { get; set; }
        public string Title { get; set; }
        public string ValidationMsg { get; set; }
    }

    /// <summary>
    /// The class name as spelled is its contract name, so renaming it changes the contract for the
    /// Payments list in FetchBillerServicesRes.
    /// </summary>
    [DataContract]
    public class PayemntMethodData
    {
        [DataMember(EmitDefaultValue = false, IsRequired = false)]
        public string Id { get; set; }

        [DataMember(EmitDefaultValue = false, IsRequired = false)]
        public string Method { get; set; }
    }

    [DataContract]
    public class FetchBillerServicesRes : CubeResponseBase
    {
        [DataMember(EmitDefaultValue = false, IsRequired = false)]
        public string MWActionCode { get; set; }
        [DataMember(EmitDefaultValue = false, IsRequired = false)]
        public string MWMessage { get; set; }
        [DataMember(EmitDefaultValue = false, IsRequired = false)]
        public string FlowMask { get; set; }
        [DataMember(EmitDefaultValue = false, IsRequired = false)]
        public string AccountFieldId { get; set; }
        [DataMember(EmitDefaultValue = false, IsRequired = false)]
        public string Version { get; set; }
        [DataMember]
        public List<ServiceData> Services { get; set; }
        [DataMember]
        public List<PayemntMethodData> Payments { get; set; }

        [DataMember(EmitDefaultValue = false, IsRequired = false)]
        public string BillerName { get; set; }
        [DataMember(EmitDefaultValue = false, IsRequired = false)]
        public string CategoryName { get; set; }

        [DataMember(EmitDefaultValue = false, IsRequired = false)]
        public string IsCashOutServices { get; set; }
    }

    /// <summary>
    /// Used by both FetchBillerServicesRes and NotifyInvoiceReq, so changing a member here alters
    /// both contracts.
    /// </summary>
    [DataContract]
    public class ServiceData
    {
        [DataMember(EmitDefaultValue = false, IsRequired = false)]
        public string Id { get; set; }
        [DataMember(EmitDefaultValue = false, IsRequired = false)]
        public string SPId { get; set; }
        [DataMember(EmitDefaultValue = false, IsRequired = false)]
        public string Name { get; set; }
        [DataMember(EmitDefaultValue = false, IsRequired = false)]
        public decimal Amount { get; set; }
        [DataMember(EmitDefaultValue = false, IsRequired = false)]
        public long AmountTrxn { get; set; }

        [DataMember(EmitDefaultValue = false, IsRequired = false)]
        public List<FieldData> Fields { get; set; }
    }

    /// <summary>
    /// Shared by FetchInvoiceReq, NotifyInvoiceReq and ServiceData, so any change here reaches all
    /// three.
    /// </summary>
    [DataContract]
    public class FieldData
    {
        [DataMember(EmitDefaultValue = false, IsRequired = false)]
        public string Id { get; set; }
        [DataMember(EmitDefaultValue = false, IsRequired = false)]
        public string PlaceHolder { get; set; }
        [DataMember(EmitDefaultValue = false, IsRequired = false)]
        public string SubType { get; set; }
        [DataMember(EmitDefaultValue = false, IsRequired = false)]
        public string Value { get; set; }

        [DataMember(EmitDefaultValue = false, IsRequired = false)]
        public string Required { get; set; }
    }
}
