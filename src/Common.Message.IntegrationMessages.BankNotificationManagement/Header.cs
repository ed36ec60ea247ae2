/*
 * Holds the header part of the bank notification message and three plain message classes used in
 * this namespace. Header follows the same opt-in data contract rules as Body, so its null members
 * are dropped on output. Response and SharedRes carry the same three result fields but are
 * separate types, so one cannot be assigned to the other. SharedReq is a flat set of optional
 * string fields that the EPG request payloads in this document inherit, with each payload adding
 * its own amount, currency and transaction ID.
 */
using System.Runtime.Serialization;

namespace Common.Message.IntegrationMessages.BankNotificationManagement
{
    [DataContract]
    public class Header
    {
        [DataMember(EmitDefaultValue = false, IsRequired = false)]
        public string TranCode { get; set; }
        [DataMember(EmitDefaultValue = false, IsRequired = false)]
        public string Stan { get; set; }
        [DataMember(EmitDefaultValue = false, IsRequired = false)]
        public string Channel { get; set; }
        [DataMember(EmitDefaultValue = false, IsRequired = false)]
        public string UserID { get; set; }
        [DataMember(EmitDefaultValue = false, IsRequired = false)]
        public string Password { get; set; }
        [DataMember(EmitDefaultValue = false, IsRequired = false)]
        public string ClientGuid { get; set; }
    }

    /// <summary>
    /// SendBankNotificationRes carries this as its result part; unlike Header and Body, it has no
    /// DataContract attribute.
    /// </summary>
    public class Response
    {
        public string ResponseCode { get; set; }
        public string ResponseMessage { get; set; }
        public string ResponseDetail1 { get; set; }
    }

    /// <summary>
    /// Every field is a string, including the amount and the date-time, so any parsing or
    /// formatting falls to the code that fills or reads it.
    /// </summary>
    public class SharedReq
    {
        public string TransactionAmount { get; set; }
        public string Message { get; set; }
        public string MerchantId { get; set; }
        public string MerchantName { get; set; }
        public string TerminalId { get; set; }
        public string HostRefId { get; set; }
        public string AccessKey { get; set; }
        public string TranCode { get; set; }
        public string SrcAccount { get; set; }
        public string Action { get; set; }
        public string ExternalReceiptNo { get; set; }
        public string TransactionId { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
        public string MaskCard { get; set; }
        public string TransactionDateTime { get; set; }
        public string CardHolderName { get; set; }
        public string PayLinkUrl { get; set; }
        public string SupportTicketMessage { get; set; }
        public string PayerName { get; set; }
        public string MerchantMessage { get; set; }
        public string GeneratedOTP { get; set; }
    }
    
    public class SharedRes
    {
        public string ResponseCode { get; set; }
        public string ResponseMessage { get; set; }
        public string ResponseDetail1 { get; set; }
    }
}
