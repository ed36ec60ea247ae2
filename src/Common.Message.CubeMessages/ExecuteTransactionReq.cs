/*
 * Defines a flat request contract for a data-contract serializer. ExecuteTransactionReq extends
 * CubeRequestBase with a long list of optional members, nearly all of them strings, plus some
 * flags, numbers, nested objects and lists. It does no work of its own: a sender fills the members
 * that apply and serializes the object, and the receiver reads them back. Every member marked as a
 * data member is optional and is left out of the wire form when it holds its type's default value,
 * so only what was set travels. ApplicationLabel and MerchantCategoryCode carry no data-member
 * attribute and stay in-process only. There are no methods, no shared state beyond the instance,
 * and no required order of calls.
 */
using Framework.Definitions.Cube;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;


namespace Common.Message.CubeMessages
{
    /// <summary>
    /// Serialization is opt-in here: only members carrying DataMember are written or read. No Name
    /// or Namespace is given, so the contract name is the class name and its namespace comes from
    /// the CLR namespace. No member sets Order, so XML elements are ordered alphabetically by wire
    /// name, not by their order in this file. The data contract serializer expects that order on
    /// read and may skip elements that arrive out of it. New members can go anywhere in the file,
    /// but a rename can move an element.
    /// </summary>
    [DataContract]
    public class ExecuteTransactionReq : CubeRequestBase
    {
        /// <summary>
        /// A plain public field with no DataMember, so under the opt-in contract it is never
        /// serialized. A value set by the sender does not reach the receiver, and a deserialized
        /// instance leaves it null.
        /// </summary>
        public string ApplicationLabel;
        /// <summary>
        /// Nearly every member below repeats this pattern. IsRequired false lets a message without
        /// the element deserialize, leaving the property at its CLR default. EmitDefaultValue false
        /// drops the element when the value equals that default. For strings the default is null,
        /// so null is omitted, while an empty string is not the default and is still sent.
        /// IsRequired must stay false while EmitDefaultValue is false, because the serializer
        /// throws when a required member holds its default value.
        /// </summary>
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string PAN { get; set; }
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string ProcessingCode { get; set; }
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string AmountTrxn { get; set; }
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string AmountReconciliation { get; set; }
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string AmountCardholderBilling { get; set; }
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string DatetimeTransmission { get; set; }
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string AmountCardholderBilllingFee { get; set; }
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string ConversionRateReconciliation { get; set; }
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string ConversionRateCardholderBilling { get; set; }
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string SystemTraceNr { get; set; }
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string DateTimeLocalTrxn { get; set; }
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string DateEffective { get; set; }
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string DateExpiration { get; set; }
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string DateSettlement { get; set; }
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string DateConversion { get; set; }
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string DateCapture { get; set; }
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string MerchantType { get; set; }
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string CountryCodeAcquiringInst { get; set; }
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string CountryCodePAN { get; set; }
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string CountryCodeForwardingInst { get; set; }
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string POSEntryMode { get; set; }
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string CardSequenceNr { get; set; }
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string FunctionCode { get; set; }
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string MsgReasonCode { get; set; }
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string CardAcceptorBusinessCode { get; set; }
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string ApprovalCodeLength { get; set; }
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string DateReconciliation { get; set; }
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string ReconciliationIndicator { get; set; }
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string AmountOriginal { get; set; }
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string AcquirerRefData { get; set; }
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string AcquiringInstID { get; set; }
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string ForwardingInstID { get; set; }
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string ExtendedPAN { get; set; }
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string Track2Data { get; set; }
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string Track3Data { get; set; }
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string RetrievalRefNr { get; set; }
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string ApprovalCode { get; set; }
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string ActionCode { get; set; }
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string ServiceCode { get; set; }
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string CardAcceptorTerminalID { get; set; }
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string CardAcceptorIDcode { get; set; }
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string CardAcceptorNameLocation { get; set; }
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string AdditionalResponseData { get; set; }
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string Track1Data { get; set; }
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string FeeAmount { get; set; }
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string AdditionalDataNational { get; set; }
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string AdditionalDataPrivate { get; set; }
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string CurrencyCodeTrxn { get; set; }
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string CurrencyCodeReconciliation { get; set; }
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string CurrencyCodeCardholderBillling { get; set; }
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string PINData { get; set; }
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string SecurityRelatedControlInfo { get; set; }
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string AmountAdditional { get; set; }
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string ICCardSystemRelatedData { get; set; }
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string OriginalDataElements { get; set; }
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string AuthorizationLifeCycleCode { get; set; }
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string AuthorizingAgentID { get; set; }
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string TransportData { get; set; }
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string POSData { get; set; }
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string AmountsOriginalFees { get; set; }
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string ExtendedPaymentData { get; set; }
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string CountryCodeReceivingInst { get; set; }
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string CountryCodeSettlementInst { get; set; }
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string CountryCodeAuthorizingAgentInst { get; set; }
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string MsgNr { get; set; }
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string DataRecord { get; set; }
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string DateAction { get; set; }
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string CreditsNr { get; set; }
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string CreditsReversalNr { get; set; }
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string DebitsNr { get; set; }
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string DebitsReversalNr { get; set; }
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string TransferNr { get; set; }
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string TransferReversalNr { get; set; }
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string InquiriesNr { get; set; }
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string AuthorizationsNr { get; set; }
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string InquiriesReversalNr { get; set; }
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string PaymentsNr { get; set; }
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string PaymentsReversalNr { get; set; }
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string FeeCollectionsNr { get; set; }
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string CreditsAmount { get; set; }
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string CreditsReversalAmount { get; set; }
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string DebitsAmount { get; set; }
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string DebitsReversalAmount { get; set; }
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string AuthorizationsReversalNr { get; set; }
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string CountryCodeTrxnDestinationInst { get; set; }
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string CountryCodeTrxnOriginatorInst { get; set; }
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string TrxnDestinationInstID { get; set; }
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string TrxnOriginatorInstID { get; set; }
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string CardIssuerRefData { get; set; }
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string KeyManagementData { get; set; }
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string AmountNetReconciliation { get; set; }
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string Payee { get; set; }
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string SettlementInstID { get; set; }
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string ReceivingInstID { get; set; }
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string Filename { get; set; }
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string AccountID1 { get; set; }
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string AccountID2 { get; set; }
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string TrxnDescription { get; set; }
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string CreditsChargebackAmount { get; set; }
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string DebitsChargebackAmount { get; set; }
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string CreditsChargebackNr { get; set; }
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string DebitsChargebackNr { get; set; }
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string CreditsFeeAmounts { get; set; }
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string DebitsFeeAmounts { get; set; }
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string MACField { get; set; }
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string CardHolderName { get; set; }
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string MessageTypeID { get; set; }
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string cvv2 { get; set; }
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string BatchID { get; set; }
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string versions { get; set; }
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string Track2KSN { get; set; }
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public int HostID { get; set; }
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string PINKey { get; set; }
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string Message { get; set; }
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public bool isPinEntered { get; set; }
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public bool isSMS { get; set; }
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public bool ISFromPOS { get; set; }
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string ReversalNo { get; set; }
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public SettlementDataModel SettlementData { get; set; }
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public bool? isOnlinePinValid { get; set; }
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string ISOMessage { get; set; }
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string ApplicationID { get; set; }
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string ApplicationName { get; set; }
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public bool? isOfflinePinValid { get; set; }
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public bool SignatureRequired { get; set; }
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string field63 { get; set; }
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string B63 { get; set; }
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string B62 { get; set; }
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string B60 { get; set; }
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string B57 { get; set; }
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string B61 { get; set; }
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string B100 { get; set; }
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string B120 { get; set; }
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string B121 { get; set; }
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string B123 { get; set; }
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string B124 { get; set; }
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string B125 { get; set; }
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string B126 { get; set; }

        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string MobileNo { get; set; }

        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string email { get; set; }

        /// <summary>
        /// Name sets the wire name to lat while the property stays Lat. Changing the Name string
        /// breaks peers, but renaming the property does not. A float keeps only about seven
        /// significant digits, so a coordinate with more digits arrives rounded, and 0 is never
        /// written.
        /// </summary>
        [DataMember(IsRequired = false, EmitDefaultValue = false, Name = "lat")]
        public float Lat { get; set; }

        /// <summary>
        /// Same rules as Lat, under the wire name lng.
        /// </summary>
        [DataMember(IsRequired = false, EmitDefaultValue = false, Name = "lng")]
        public float Lng { get; set; }
        /// <summary>
        /// Here Name repeats the property name, which pins the wire name: the C# property can be
        /// renamed without changing the contract, but the Name string must stay as it is. The same
        /// applies to the four terminal members that follow.
        /// </summary>
        [DataMember(IsRequired = false, EmitDefaultValue = false, Name = "TipAmount")]
        public string TipAmount { get; set; }
        [DataMember(IsRequired = false, EmitDefaultValue = false, Name = "TerminalAttended")]
        public string TerminalAttended { get; set; }
        [DataMember(IsRequired = false, EmitDefaultValue = false, Name = "CardholderActivatedTerminal")]
        public string CardholderActivatedTerminal { get; set; }
        [DataMember(IsRequired = false, EmitDefaultValue = false, Name = "TerminalInputCapability")]
        public string TerminalInputCapability { get; set; }
        [DataMember(IsRequired = false, EmitDefaultValue = false, Name = "TerminalLocation")]
        public string TerminalLocation { get; set; }
        /// <summary>
        /// The wire name is URN, not the property name, so peers must send and expect URN. The
        /// property itself can be renamed as long as Name stays unchanged.
        /// </summary>
        [DataMember(IsRequired = false, EmitDefaultValue = false, Name = "URN")]
        public string UniqueReferenceNumber { get; set; }
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string SecureHash { get; set; }
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string TransactionNo { get; set; }
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string OrderId { get; set; }
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string MPGSOrderId { get; set; }
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public bool IsFromWallet { get; set; }
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public long? PushOrderId { get; set; }
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public bool IsWebRequest { get; set; }
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string TerminalPublicKey { get; set; }
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public bool IsNotify { get; set; }
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string CampaignId { get; set; }
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string ExchangeRate { get; set; }
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public int ForeignAmount { get; set; }
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string ForeignCurrencyCode { get; set; }
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public long ServiceId { get; set; }
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public List<InvoiceCloudMessages.FieldData> Fields { get; set; }
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public bool IsICNotify { get; set; }
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string InvoiceNo { get; set; }
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public List<InvoiceCloudMessages.ServiceData> Services { get; set; }
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public long BillerId { get; set; }
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public bool IsLocalInvoice { get; set; }

        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string MerchantName { get; set; }

        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string POSCondCode { get; set; }

        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public bool NotifyOrderPayment { get; set; }

        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string MerchantReference { get; set; }

        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string vpc_VerType { get; set; }
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string vpc_VerToken { get; set; }
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string vpc_3DSXID { get; set; }
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string vpc_3DSECI { get; set; }
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string vpc_3DSenrolled { get; set; }
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string vpc_3DSstatus { get; set; }
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string vpc_3DSucafAuthenticationData { get; set; }
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string vpc_3DScavv { get; set; }
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string vpc_indicator { get; set; }
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string vpc_specificationVersion { get; set; }
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string vpc_cavvAlgorithm { get; set; }
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string vpc_ucafCollectionIndicator { get; set; }
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string vpc_directoryServerTransactionId { get; set; }
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string vpc_Wallet3DS { get; set; }
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string NPSAcquirerCode { get; set; }
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string NPGAcquirerCode { get; set; }
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string TransDateTime { get; set; }
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string LocalTransDate { get; set; }
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string CaptureDate { get; set; }
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string BankId { get; set; }
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public bool IsMerchant3DSecure { get; set; }
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string MotoFlag { get; set; }
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string EComIp { get; set; }

        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string RequestSource { get; set; }

        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string AcquirerTerminalId { get; set; }

        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string PinBlock { get; set; }

        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string RefundReason { get; set; }

        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public int RefundSource { get; set; }

        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public int? RefundUserCreatorId { get; set; }

        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string AuthCode { get; set; }

        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string OrgTrxnStan { get; set; }

        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string ResponseUrl { get; set; }

        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string ThreeDSId { get; set; }

        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public int GatewayId { get; set; }

        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string PaRes { get; set; }

        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string MD { get; set; }

        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string TargetTransactionId { get; set; }

        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public long OriginalTransactionId { get; set; }

        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string TermCapa { get; set; }

        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string OriginalRRNTransaction { get; set; }

        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string SessionId { get; set; }

        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string SessionVersion { get; set; }

        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string FingerPrintReference { get; set; }

        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string DestinationAccount { get; set; }
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string VendorInstitution { get; set; }

        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string PersonalPaymentInformation { get; set; }
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string RecipientPan { get; set; }

        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string TransactionSubCode { get; set; }
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string NewPinBlock { get; set; }
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string BatchNumber { get; set; }
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string OriginalMti { get; set; }
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string OriginalStan { get; set; }
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string Reserved { get; set; }
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string CashBackAmount { get; set; }
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string AdditionalTextualData { get; set; }
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string CreditCardDebitNo { get; set; }
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string CreditCardDebitAmount { get; set; }
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string CreditCardCreditNo { get; set; }
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string CreditCardCreditAmount { get; set; }
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string DebitCardDebitNo { get; set; }
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string DebitCardDebitAmount { get; set; }
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string DebitCardCreditNo { get; set; }
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string DebitCardCreditAmount { get; set; }
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string ReturnUrl { get; set; }
        [DataMember(EmitDefaultValue = false)]
        public AdditionalCustomerData AdditionalCustomerData { get; set; }
        [DataMember(EmitDefaultValue = false)]
        public string DeviceFingerPrint { get; set; }
        [DataMember(EmitDefaultValue = false)]
        public bool IsPayByPoint { get; set; }
        [DataMember(EmitDefaultValue = false)]
        public string OtpPointReferenceNumber { get; set; }
        [DataMember(EmitDefaultValue = false)]
        public string OtpPoint { get; set; }
        [DataMember(EmitDefaultValue = false)]
        public string OTPRequestId { get; set; }
        [DataMember(EmitDefaultValue = false)]
        public long? PointCardTrxnId { get; set; }
        [DataMember(EmitDefaultValue = false)]
        public long PointCardTotalAmount { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string KeySerialNumber { get; set; }
        /// <summary>
        /// The blank line between this attribute and the property does not detach it. The attribute
        /// still applies to IsAllowEnforce3DSAmount, just as the one below applies to OrgTranDate.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]

        public bool IsAllowEnforce3DSAmount { get; set; }
        /// <summary>
        /// Nullable DateTime: null is omitted, while any set value, including DateTime.MinValue, is
        /// written. The data contract serializer records whether the value is UTC, local or
        /// unspecified, so the Kind chosen by the sender affects what the receiver gets back.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]

        public DateTime? OrgTranDate { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public bool Disable3DS { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string Setup3DSToken { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string ExtraInformation { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string BenefitPaymentId { get; set; }


        /// <summary>
        /// Gets or sets if the card should be saved on profile
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public bool IsSaveCard { get; set; }
        /// <summary>
        /// Gets or sets customerId for saving the card 
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public string TokenCustomerId { get; set; }
        /// <summary>
        /// Gets or sets customerSession for saving the card 
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public string TokenCustomerSession { get; set; }
        /// <summary>
        /// Gets or sets Token alias name for saving the card 
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public string TokenCardAliasName { get; set; }

        /// <summary>
        /// A nested object with the same rules as SettlementData: null is omitted, and its type
        /// must be serializable by the data contract serializer.
        /// </summary>
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public MomoPaySubMerchantsData MomoPaySubMerchantsData { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string TxnSource { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string SKU { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string ProductType { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string ProductName { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string CustomRegister { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string MomoPayCommissionAmount { get; set; }

        /// <summary>
        /// No DataMember attribute, so, like ApplicationLabel, this property is outside the
        /// contract. It is neither written nor read, and a request produced by the data contract
        /// serializer has it null.
        /// </summary>
        public string MerchantCategoryCode { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string RecursingPaymentNo { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string AggregatorId { get; set; }
        /// <summary>
        /// Plain ints: a plan id or month count of 0 is not sent, so receivers see 0 whether it was
        /// set to 0 or never set. A value such as 12 months is always written.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public int InstallmentPlanId { get; set; }
        [DataMember(EmitDefaultValue = false)]
        public int NoOfMonths { get; set; }
        /// <summary>
        /// Held as text under the lower-case wire name rate, unlike the decimal amount below.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public string rate { get; set; }

        /// <summary>
        /// A decimal keeps exact base-10 fractions, so a value such as 12.5 arrives without the
        /// rounding a float like Lat can show. A value of 0 is omitted.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public decimal MomoPayOrderTotalDeliveryAmount { get; set; }
    }
}
