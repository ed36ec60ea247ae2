using Framework.Definitions.Cube;
using System.Runtime.Serialization;
namespace Common.Message.CubeMessages{[DataContract]public class AlleRioReq:CubeRequestBase{public AlleRioReq(){}
/// <summary>Gets or sets ServiceCode</summary>
[DataMember(IsRequired=false,EmitDefaultValue=false)]public string ServiceCode{get;set;}
/// <summary>Gets or sets SecureHash</summary>
[DataMember(IsRequired=false,EmitDefaultValue=false)]public string SecureHash{get;set;}
/// <summary>Gets or sets CardAcceptorTerminalID</summary>
[DataMember(IsRequired=false,EmitDefaultValue=false)]public string CardAcceptorTerminalID{get;set;}
/// <summary>Gets or sets CardAcceptorIDcode</summary>
[DataMember(IsRequired=false,EmitDefaultValue=false)]public string CardAcceptorIDcode{get;set;}
/// <summary>Gets or sets DateTimeLocalTrxn</summary>
[DataMember(IsRequired=false,EmitDefaultValue=false)]public string DateTimeLocalTrxn{get;set;}
/// <summary>Gets or sets ReferenceNumber</summary>
[DataMember(IsRequired=false,EmitDefaultValue=false)]public string ReferenceNumber{get;set;}
/// <summary>Gets or sets OrderId</summary>
[DataMember(IsRequired=false,EmitDefaultValue=false)]public string OrderId{get;set;}
/// <summary>Gets or sets AmountTrxn</summary>
[DataMember(IsRequired=false,EmitDefaultValue=false)]public string AmountTrxn{get;set;}
/// <summary>Gets or sets CurrencyCodeTrxn</summary>
[DataMember(IsRequired=false,EmitDefaultValue=false)]public string CurrencyCodeTrxn{get;set;}
/// <summary>Gets or sets MobileNo</summary>
[DataMember(IsRequired=false,EmitDefaultValue=false)]public string MobileNo{get;set;}}}
