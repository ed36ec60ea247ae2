using System;using System.Runtime.Serialization;
namespace Common.Message.CubeMessages{public class Info{public Info(){}
/// <summary>Gets or sets Information</summary>
[DataMember]public Int64 Information;
/// <summary>Gets or sets MinValue</summary>
[DataMember]public Int64 MinValue{get;set;}
/// <summary>Gets or sets MaxValue</summary>
[DataMember]public Int64 MaxValue{get;set;}}}
