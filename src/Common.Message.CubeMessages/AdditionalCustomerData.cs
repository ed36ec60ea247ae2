using System;using System.Runtime.Serialization;
namespace Common.Message.CubeMessages{[DataContract]public class AdditionalCustomerData{public AdditionalCustomerData(){}
/// <summary>Gets or sets CustomerMobile</summary>
[DataMember(EmitDefaultValue = false)]public string CustomerMobile{get;set;}
/// <summary>Gets or sets MessageCustomer</summary>
[DataMember(EmitDefaultValue = false)]public string MessageCustomer{get;set;}
/// <summary>Gets or sets MerchantCustomerId</summary>
[DataMember(EmitDefaultValue = false)]public string MerchantCustomerId{get;set;}
/// <summary>Gets or sets CurrencyTwo</summary>
[DataMember(EmitDefaultValue = false)]public string CurrencyTwo{get;set;}
/// <summary>Gets or sets CurrencyTwoValue</summary>
[DataMember(EmitDefaultValue = false)]public string CurrencyTwoValue{get;set;}
/// <summary>Gets or sets AdditionalFees</summary>
[DataMember(EmitDefaultValue = false)]public Decimal? AdditionalFees{get;set;}}}
