/*
 * Defines the reply to a keep-alive request: a result code and message, plus application version,
 * configuration file and merchant details, each serialized under the short key in its DataMember
 * attribute rather than its property name.
 */
using Framework.Definitions.Cube;
using System;using System.Runtime.Serialization;
namespace Common.Message.CubeMessages{[DataContract]public class KeepAliveResponse:CubeResponseBase{
/// <summary>
/// Serialized as "Code", so renaming the property leaves the wire format unchanged, but changing
/// Name breaks readers expecting the old key.
/// </summary>
[DataMember(Name="Code")]public string RespCode{get;set;}
[DataMember(Name="Message")]public string Message{get;set;}
/// <summary>Gets or sets FlashMessage</summary>
[DataMember(Name="FlashMessage")]public string FlashMessage{get;set;}
[DataMember(Name="AppVerGUID")]public Nullable<Guid> ApplicationVersionGUID{get;set;}
[DataMember(Name="AppVerMD5")]public string ApplicationVersionMD5{get;set;}
[DataMember(Name="AppVer")]public string ApplicationVersion{get;set;}
[DataMember(Name="AppUrl")]public string ApplicationUrl{get;set;}
[DataMember(Name="AppFile")]public string ApplicationFile{get;set;}
[DataMember(Name="ConfigVer")]public string ConfigVer{get;set;}
[DataMember(Name="ConfigXmlpath")]public string ConfigXmlpath{get;set;}
[DataMember(Name="ConfigXmlFile")]public string ConfigXmlFile{get;set;}
[DataMember(Name="ConfigCompressedpath")]public string ConfigCompressedpath{get;set;}
[DataMember(Name="ConfigCompressedFile")]public string ConfigCompressedFile{get;set;}
[DataMember(Name="ConfigVerMD5")]public string ConfigVerMD5{get;set;}
/// <summary>
/// The wire key is ConfigVerCoMD5, which differs from the property name.
/// </summary>
[DataMember(Name="ConfigVerCoMD5")]public string ConfigVerCompressedMD5{get;set;}
[DataMember(Name="Merchants")]public LoginResponseMerchant[] Merchants{get;set;}}}
