using Framework.Definitions.Cube;
using System.Runtime.Serialization;
namespace Common.Message.CubeMessages{[DataContract(Name="keepAlive")]public class KeepAliveRequest:CubeRequestBase{public KeepAliveRequest(){}
/// <summary>Gets or sets NodeId</summary>
[DataMember(Name="NID")]public long NodeId{get;set;}
/// <summary>Gets or sets ApplicationVer</summary>
[DataMember(Name="AppVer")]public string ApplicationVer{get;set;}
/// <summary>Gets or sets ConfigVer</summary>
[DataMember(Name="ConfigVer")]public string ConfigVer{get;set;}
/// <summary>Gets or sets SecureHash</summary>
[DataMember(Name="SecureHash")]public string SecureHash{get;set;}
/// <summary>Gets or sets DateTimeLocalTrxn</summary>
[DataMember(Name="DateTimeLocalTrxn")]public string DateTimeLocalTrxn{get;set;}}}
