using Framework.Definitions.Cube;
using System;using System.Runtime.Serialization;
using Common.Constants;
namespace Common.Message.CubeMessages{
/// <summary>
/// Only members marked DataMember are serialized. RoutingResult and DateTime carry no DataMember,
/// so they are dropped when this response is serialized and come back unset on the other side. No
/// member sets a Name, so each C# member name is its wire name, and renaming one breaks the
/// contract with whatever reads or writes this message. Without an Order, members are written after
/// the base type's members, in alphabetical order by name. Value-type members with
/// EmitDefaultValue=false, such as HostID, SignatureRequired, SystemReference and
/// isOfflinePinValid, are left out when they hold zero or false. A reader then gets the type
/// default and cannot tell a real zero or false from a missing value. Bool members with a plain
/// DataMember, such as Success and ChallengeRequired, are always written, false included, so their
/// absence on the wire means the sender used a different contract.
/// </summary>
[DataContract]public class ExecuteTransactionRes:CubeResponseBase{
/// <summary>
/// info is a public field rather than a property, and the serializer handles it the same way. Its
/// lowercase name is kept on the wire exactly as written, so changing its case changes the element
/// name. It is a string, not the Info type of this namespace, so any number range has to travel as
/// text here. A null value is omitted from the output.
/// </summary>
[DataMember(IsRequired=false,EmitDefaultValue=false)]public string info;
/// <summary>
/// The amount travels as text, so no rounding, scale or number format is applied at this level.
/// Whatever the producer puts here reaches the consumer unchanged, and any parsing belongs to the
/// side that reads it. Null is omitted from the output, but an empty string is not the default for
/// string and is still written as an empty element.
/// </summary>
[DataMember(IsRequired=false,EmitDefaultValue=false)]public string AmountTrxn{get;set;}
/// <summary>
/// A null response code is left out of the output, so a receiver finds null rather than an empty
/// value. Comparisons against expected codes should therefore handle null first. An empty string,
/// by contrast, is written and arrives as empty.
/// </summary>
[DataMember(IsRequired=false,EmitDefaultValue=false)]public string TxnResponseCode{get;set;}
/// <summary>
/// Held as a string, so any leading zeros or non-digit characters from the producer survive the
/// round trip unchanged. A null value is omitted from the output like the other optional strings
/// here, while an empty string is still written. Callers matching this against a stored number must
/// compare text, not a parsed value.
/// </summary>
[DataMember(IsRequired=false,EmitDefaultValue=false)]public string TransactionNo{get;set;}
/// <summary>Gets or sets RoutingResult</summary>
public RoutingResult RoutingResult{get;set;}
/// <summary>Gets or sets HostID</summary>
[DataMember(IsRequired=false,EmitDefaultValue=false)]public virtual int HostID{get;set;}
/// <summary>Gets or sets MessageTypeID</summary>
[DataMember(IsRequired=false,EmitDefaultValue=false)]public string MessageTypeID{get;set;}
/// <summary>Gets or sets ProcessingCode</summary>
[DataMember(IsRequired=false,EmitDefaultValue=false)]public string ProcessingCode{get;set;}
/// <summary>Gets or sets field63</summary>
[DataMember(IsRequired=false,EmitDefaultValue=false)]public string field63{get;set;}
/// <summary>Gets or sets SecurityRelatedControlInfo</summary>
[DataMember(IsRequired=false,EmitDefaultValue=false)]public string SecurityRelatedControlInfo{get;set;}
/// <summary>Gets or sets CardAcceptorTerminalID</summary>
[DataMember(IsRequired=false,EmitDefaultValue=false)]public string CardAcceptorTerminalID{get;set;}
/// <summary>Gets or sets CardAcceptorIDcode</summary>
[DataMember(IsRequired=false,EmitDefaultValue=false)]public string CardAcceptorIDcode{get;set;}
/// <summary>Gets or sets versions</summary>
[DataMember(IsRequired=false,EmitDefaultValue=false)]public string versions{get;set;}
/// <summary>Gets or sets DataRecord</summary>
[DataMember(IsRequired=false,EmitDefaultValue=false)]public string DataRecord{get;set;}
/// <summary>Gets or sets DateAction</summary>
[DataMember(IsRequired=false,EmitDefaultValue=false)]public string DateAction{get;set;}
/// <summary>Gets or sets Filename</summary>
[DataMember(IsRequired=false,EmitDefaultValue=false)]public string Filename{get;set;}
/// <summary>Gets or sets RetrievalRefNr</summary>
[DataMember(IsRequired=false,EmitDefaultValue=false)]public string RetrievalRefNr{get;set;}
/// <summary>Gets or sets SystemTraceNr</summary>
[DataMember(IsRequired=false,EmitDefaultValue=false)]public string SystemTraceNr{get;set;}
/// <summary>Gets or sets ApprovalCode</summary>
[DataMember(IsRequired=false,EmitDefaultValue=false)]public string ApprovalCode{get;set;}
/// <summary>Gets or sets ActionCode</summary>
[DataMember(IsRequired=false,EmitDefaultValue=false)]public string ActionCode{get;set;}
/// <summary>Gets or sets DateEffective</summary>
[DataMember(IsRequired=false,EmitDefaultValue=false)]public string DateEffective{get;set;}
/// <summary>Gets or sets DateTimeLocalTrxn</summary>
[DataMember(IsRequired=false,EmitDefaultValue=false)]public string DateTimeLocalTrxn{get;set;}
/// <summary>Gets or sets Message</summary>
[DataMember(IsRequired=false,EmitDefaultValue=false)]public string Message{get;set;}
/// <summary>Gets or sets ICCardSystemRelatedData</summary>
[DataMember(IsRequired=false,EmitDefaultValue=false)]public string ICCardSystemRelatedData{get;set;}
/// <summary>Gets or sets PAN</summary>
[DataMember(EmitDefaultValue=false)]public string PAN{get;set;}
/// <summary>Gets or sets SignatureRequired</summary>
[DataMember(EmitDefaultValue=false)]public bool SignatureRequired{get;set;}
/// <summary>Gets or sets DateTime</summary>
public DateTime? DateTime{get;set;}
/// <summary>Gets or sets FunctionCode</summary>
[DataMember(EmitDefaultValue=false)]public string FunctionCode{get;set;}
/// <summary>Gets or sets POSData</summary>
[DataMember(EmitDefaultValue=false)]public string POSData{get;set;}
/// <summary>Gets or sets MWActionCode</summary>
[DataMember(IsRequired=false,EmitDefaultValue=false)]public string MWActionCode{get;set;}
/// <summary>Gets or sets MWMessage</summary>
[DataMember(IsRequired=false,EmitDefaultValue=false)]public string MWMessage{get;set;}
/// <summary>Gets or sets MWInternalMessage</summary>
[DataMember(IsRequired=false,EmitDefaultValue=false)]public string MWInternalMessage{get;set;}
/// <summary>Gets or sets B62</summary>
[DataMember(IsRequired=false,EmitDefaultValue=false)]public string B62{get;set;}
/// <summary>Gets or sets BatchID</summary>
[DataMember(IsRequired=false,EmitDefaultValue=false)]public string BatchID{get;set;}
/// <summary>Gets or sets BatchStatus</summary>
[DataMember(IsRequired=false,EmitDefaultValue=false)]public string BatchStatus{get;set;}
/// <summary>Gets or sets SalesTotalAmount</summary>
[DataMember(IsRequired=false,EmitDefaultValue=false)]public string SalesTotalAmount{get;set;}
/// <summary>Gets or sets SalesTotalCount</summary>
[DataMember(IsRequired=false,EmitDefaultValue=false)]public string SalesTotalCount{get;set;}
/// <summary>Gets or sets RefundTotalAmount</summary>
[DataMember(IsRequired=false,EmitDefaultValue=false)]public string RefundTotalAmount{get;set;}
/// <summary>Gets or sets RefundTotalCount</summary>
[DataMember(IsRequired=false,EmitDefaultValue=false)]public string RefundTotalCount{get;set;}
/// <summary>Gets or sets ExchangeRate</summary>
[DataMember(IsRequired=false,EmitDefaultValue=false)]public string ExchangeRate{get;set;}
/// <summary>Gets or sets MarginRatePercentage</summary>
[DataMember(IsRequired=false,EmitDefaultValue=false)]public string MarginRatePercentage{get;set;}
/// <summary>Gets or sets ForeignCurrencyCode</summary>
[DataMember(IsRequired=false,EmitDefaultValue=false)]public string ForeignCurrencyCode{get;set;}
/// <summary>Gets or sets DisplayData</summary>
[DataMember(IsRequired=false,EmitDefaultValue=false)]public string DisplayData{get;set;}
/// <summary>Gets or sets CaptureDate</summary>
[DataMember(IsRequired=false,EmitDefaultValue=false)]public string CaptureDate{get;set;}
/// <summary>Gets or sets MerchantType</summary>
[DataMember(IsRequired=false,EmitDefaultValue=false)]public string MerchantType{get;set;}
/// <summary>Gets or sets POSEntryMode</summary>
[DataMember(IsRequired=false,EmitDefaultValue=false)]public string POSEntryMode{get;set;}
/// <summary>Gets or sets POSCondCode</summary>
[DataMember(IsRequired=false,EmitDefaultValue=false)]public string POSCondCode{get;set;}
/// <summary>Gets or sets AcquirerCode</summary>
[DataMember(IsRequired=false,EmitDefaultValue=false)]public string AcquirerCode{get;set;}
/// <summary>Gets or sets MerchantName</summary>
[DataMember(IsRequired=false,EmitDefaultValue=false)]public string MerchantName{get;set;}
/// <summary>Gets or sets CurrencyCode</summary>
[DataMember(IsRequired=false,EmitDefaultValue=false)]public string CurrencyCode{get;set;}
/// <summary>Gets or sets SystemReference</summary>
[DataMember(IsRequired=false,EmitDefaultValue=false)]public long SystemReference{get;set;}
/// <summary>Gets or sets isOfflinePinValid</summary>
[DataMember(IsRequired=false,EmitDefaultValue=false)]public bool isOfflinePinValid{get;set;}
/// <summary>Gets or sets ExternalReceiptToken</summary>
[DataMember(IsRequired=false,EmitDefaultValue=false)]public string ExternalReceiptToken{get;set;}
/// <summary>Gets or sets MD</summary>
[DataMember(IsRequired=false,EmitDefaultValue=false)]public string MD{get;set;}
/// <summary>Gets or sets ThreeDSecureId</summary>
[DataMember(IsRequired=false,EmitDefaultValue=false)]public string ThreeDSecureId{get;set;}
/// <summary>Gets or sets PaReq</summary>
[DataMember(IsRequired=false,EmitDefaultValue=false)]public string PaReq{get;set;}
/// <summary>Gets or sets AcsUrl</summary>
[DataMember(IsRequired=false,EmitDefaultValue=false)]public string AcsUrl{get;set;}
/// <summary>Gets or sets ResponseProceed</summary>
[DataMember(IsRequired=false,EmitDefaultValue=false)]public string ResponseProceed{get;set;}
/// <summary>Gets or sets AcsEci</summary>
[DataMember(IsRequired=false,EmitDefaultValue=false)]public string AcsEci{get;set;}
/// <summary>Gets or sets AuthenticationToken</summary>
[DataMember(IsRequired=false,EmitDefaultValue=false)]public string AuthenticationToken{get;set;}
/// <summary>Gets or sets PaResStatus</summary>
[DataMember(IsRequired=false,EmitDefaultValue=false)]public string PaResStatus{get;set;}
/// <summary>Gets or sets VeResEnrolled</summary>
[DataMember(IsRequired=false,EmitDefaultValue=false)]public string VeResEnrolled{get;set;}
/// <summary>Gets or sets Xid</summary>
[DataMember(IsRequired=false,EmitDefaultValue=false)]public string Xid{get;set;}
/// <summary>Gets or sets orderResult</summary>
[DataMember(IsRequired=false,EmitDefaultValue=false)]public string orderResult{get;set;}
/// <summary>Gets or sets orderStatus</summary>
[DataMember(IsRequired=false,EmitDefaultValue=false)]public string orderStatus{get;set;}
/// <summary>Gets or sets MPGSOrderId</summary>
[DataMember(IsRequired=false,EmitDefaultValue=false)]public string MPGSOrderId{get;set;}
/// <summary>Gets or sets MPGSTransactionId</summary>
[DataMember(IsRequired=false,EmitDefaultValue=false)]public string MPGSTransactionId{get;set;}
/// <summary>Gets or sets AccountIdentification1</summary>
[DataMember(IsRequired=false,EmitDefaultValue=false)]public string AccountIdentification1{get;set;}
/// <summary>Gets or sets ExpirationDate</summary>
[DataMember(IsRequired=false,EmitDefaultValue=false)]public string ExpirationDate{get;set;}
/// <summary>Gets or sets WorkingPinKey</summary>
[DataMember(IsRequired=false,EmitDefaultValue=false)]public string WorkingPinKey{get;set;}
/// <summary>Gets or sets WorkingMacKey</summary>
[DataMember(IsRequired=false,EmitDefaultValue=false)]public string WorkingMacKey{get;set;}
/// <summary>Gets or sets AvailableBalance</summary>
[DataMember(IsRequired=false,EmitDefaultValue=false)]public string AvailableBalance{get;set;}
/// <summary>Gets or sets Field63Sub22</summary>
[DataMember(IsRequired=false,EmitDefaultValue=false)]public string Field63Sub22{get;set;}
/// <summary>Gets or sets Field63Sub29</summary>
[DataMember(IsRequired=false,EmitDefaultValue=false)]public string Field63Sub29{get;set;}
/// <summary>Gets or sets Field57Sub21</summary>
[DataMember(IsRequired=false,EmitDefaultValue=false)]public string Field57Sub21{get;set;}
/// <summary>Gets or sets Field57Sub30</summary>
[DataMember(IsRequired=false,EmitDefaultValue=false)]public string Field57Sub30{get;set;}
/// <summary>Gets or sets Field57Sub31</summary>
[DataMember(IsRequired=false,EmitDefaultValue=false)]public string Field57Sub31{get;set;}
/// <summary>Gets or sets Field57Sub32</summary>
[DataMember(IsRequired=false,EmitDefaultValue=false)]public string Field57Sub32{get;set;}
/// <summary>Gets or sets Field57Sub34</summary>
[DataMember(IsRequired=false,EmitDefaultValue=false)]public string Field57Sub34{get;set;}
/// <summary>Gets or sets Field57Sub37</summary>
[DataMember(IsRequired=false,EmitDefaultValue=false)]public string Field57Sub37{get;set;}
/// <summary>Gets or sets NetworkReference</summary>
[DataMember(IsRequired=false,EmitDefaultValue=false)]public string NetworkReference{get;set;}
/// <summary>Gets or sets ReceiptNumber</summary>
[DataMember(IsRequired=false,EmitDefaultValue=false)]public string ReceiptNumber{get;set;}
/// <summary>Gets or sets RefNumber</summary>
[DataMember(IsRequired=false,EmitDefaultValue=false)]public string RefNumber{get;set;}
/// <summary>Gets or sets ChallengeRequired</summary>
[DataMember]public bool ChallengeRequired{get;set;}
/// <summary>Gets or sets ThreeDSUrl</summary>
[DataMember]public string ThreeDSUrl{get;set;}
/// <summary>Gets or sets CardinalChallengeComplete</summary>
[DataMember]public bool CardinalChallengeComplete{get;set;}
/// <summary>Gets or sets CardinalChallengeRequiredWithoutCardinalSDK</summary>
[DataMember]public bool CardinalChallengeRequiredWithoutCardinalSDK{get;set;}
/// <summary>Gets or sets CardinalCruiseJWT</summary>
[DataMember]public string CardinalCruiseJWT{get;set;}
/// <summary>Gets or sets CardinalNotChallengeRequired</summary>
[DataMember]public bool CardinalNotChallengeRequired{get;set;}
/// <summary>Gets or sets CyberSourceFingerPrintOrgId</summary>
[DataMember]public string CyberSourceFingerPrintOrgId{get;set;}
/// <summary>Gets or sets CyberSourceFingerPrintReference</summary>
[DataMember]public string CyberSourceFingerPrintReference{get;set;}
/// <summary>Gets or sets CyberSourceMerchantId</summary>
[DataMember]public string CyberSourceMerchantId{get;set;}
/// <summary>Gets or sets CyberSourceOrgUnitId</summary>
[DataMember]public string CyberSourceOrgUnitId{get;set;}
/// <summary>Gets or sets FingerPrintServerUrl</summary>
[DataMember]public string FingerPrintServerUrl{get;set;}
/// <summary>Gets or sets GatewayType</summary>
[DataMember]public string GatewayType{get;set;}
/// <summary>Gets or sets OrderNumber</summary>
[DataMember]public string OrderNumber{get;set;}
/// <summary>Gets or sets PreChallengeRequired</summary>
[DataMember]public bool PreChallengeRequired{get;set;}
/// <summary>Gets or sets ResponseURL</summary>
[DataMember]public string ResponseURL{get;set;}
/// <summary>Gets or sets ReturnURL</summary>
[DataMember]public string ReturnURL{get;set;}
/// <summary>Gets or sets ThreeDSTxnId</summary>
[DataMember]public string ThreeDSTxnId{get;set;}
/// <summary>Gets or sets _3dHostCardinalJSUrl</summary>
[DataMember]public string _3dHostCardinalJSUrl{get;set;}
/// <summary>Gets or sets authenticationTransactionId</summary>
[DataMember]public string authenticationTransactionId{get;set;}
/// <summary>Gets or sets Success</summary>
[DataMember]public bool Success{get;set;}
/// <summary>Gets or sets RedeemedTouchPoints</summary>
[DataMember(IsRequired=false,EmitDefaultValue=false)]public string RedeemedTouchPoints{get;set;}
/// <summary>Gets or sets UniqueReferenceNumber</summary>
[DataMember(IsRequired=false,EmitDefaultValue=false)]public string UniqueReferenceNumber{get;set;}
/// <summary>Gets or sets TokenCustomerId</summary>
[DataMember(IsRequired=false,EmitDefaultValue=false)]public string TokenCustomerId{get;set;}
/// <summary>Gets or sets TokenCard</summary>
[DataMember(IsRequired=false,EmitDefaultValue=false)]public string TokenCard{get;set;}}}
