using System;
namespace Common.Message.CubeMessages{public class SMSModel{public SMSModel(){}
/// <summary>Gets or sets toMobileNumber</summary>
public string toMobileNumber{get;set;}
/// <summary>Gets or sets PAN</summary>
public string PAN{get;set;}
/// <summary>Gets or sets Curr</summary>
public string Curr{get;set;}
/// <summary>Gets or sets Amount</summary>
public string Amount{get;set;}
/// <summary>Gets or sets MerchantName</summary>
public string MerchantName{get;set;}
/// <summary>Gets or sets MerchantID</summary>
public string MerchantID{get;set;}
/// <summary>Gets or sets BankName</summary>
public string BankName{get;set;}
/// <summary>Gets or sets ReferenceNumber</summary>
public string ReferenceNumber{get;set;}
/// <summary>Gets or sets CommunicationLogId</summary>
public long CommunicationLogId{get;set;}
/// <summary>Gets or sets BankId</summary>
public Nullable<long> BankId{get;set;}
/// <summary>Gets or sets TransactionSMSTemplate</summary>
public string TransactionSMSTemplate{get;set;}
/// <summary>Gets or sets IsSendSMS</summary>
public bool IsSendSMS{get;set;}
/// <summary>Gets or sets ReceiptToken</summary>
public string ReceiptToken{get;set;}}}
