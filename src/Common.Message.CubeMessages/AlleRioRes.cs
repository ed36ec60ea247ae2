using Framework.Definitions.Cube;
using System;using System.Runtime.Serialization;
namespace Common.Message.CubeMessages{[DataContract]public class AlleRioRes:CubeResponseBase{
/// <summary>Gets or sets MWActionCode</summary>
[DataMember(IsRequired=false,EmitDefaultValue=false)]public string MWActionCode{get;set;}
/// <summary>Gets or sets MWMessage</summary>
[DataMember(IsRequired=false,EmitDefaultValue=false)]public string MWMessage{get;set;}
/// <summary>Gets or sets message</summary>
[DataMember(IsRequired=false,EmitDefaultValue=false)]public string message{get;set;}
/// <summary>Gets or sets StatusCode</summary>
[DataMember(IsRequired=false,EmitDefaultValue=false)]public string StatusCode{get;set;}
/// <summary>Gets or sets id</summary>
[DataMember(IsRequired=false,EmitDefaultValue=false)]public string id{get;set;}
/// <summary>Gets or sets amount_cents</summary>
[DataMember(IsRequired=false,EmitDefaultValue=false)]public string amount_cents{get;set;}
/// <summary>Gets or sets success</summary>
[DataMember(IsRequired=false,EmitDefaultValue=false)]public string success{get;set;}
/// <summary>Gets or sets created_at</summary>
[DataMember(IsRequired=false,EmitDefaultValue=false)]public DateTime? created_at{get;set;}
/// <summary>Gets or sets currency</summary>
[DataMember(IsRequired=false,EmitDefaultValue=false)]public string currency{get;set;}
/// <summary>Gets or sets is_void</summary>
[DataMember(IsRequired=false,EmitDefaultValue=false)]public string is_void{get;set;}
/// <summary>Gets or sets is_refund</summary>
[DataMember(IsRequired=false,EmitDefaultValue=false)]public string is_refund{get;set;}
/// <summary>Gets or sets refunded_amount_cents</summary>
[DataMember(IsRequired=false,EmitDefaultValue=false)]public string refunded_amount_cents{get;set;}
/// <summary>Gets or sets order_id</summary>
[DataMember(IsRequired=false,EmitDefaultValue=false)]public string order_id{get;set;}
/// <summary>Gets or sets profile_id</summary>
[DataMember(IsRequired=false,EmitDefaultValue=false)]public string profile_id{get;set;}
/// <summary>Gets or sets ReferenceNumber</summary>
[DataMember(IsRequired=false,EmitDefaultValue=false)]public string ReferenceNumber{get;set;}
/// <summary>Gets or sets wallet_notification</summary>
[DataMember(IsRequired=false,EmitDefaultValue=false)]public string wallet_notification{get;set;}
/// <summary>Gets or sets approval_code</summary>
[DataMember(IsRequired=false,EmitDefaultValue=false)]public string approval_code{get;set;}
/// <summary>Gets or sets merchant_order_id</summary>
[DataMember]public string merchant_order_id{get;set;}
/// <summary>Gets or sets paid_amount_cents</summary>
[DataMember(IsRequired=false,EmitDefaultValue=false)]public string paid_amount_cents{get;set;}}}
