/*
 * Asks for a bank's record by id, name or code, with SMS template and transaction type strings.
 * BankId is a plain long, so an unset value reads as 0.
 */
using Framework.Definitions.PrivoraBill;
using System.Runtime.Serialization;

namespace Common.Message.PrivoraBillMessages
{
    [DataContract]
    public class FetchBankReq : PrivoraBillRequestBase
    {
        /// <summary>
        /// sp parameter
        /// </summary>
        [DataMember]
        public long BankId { get; set; }
        [DataMember]
        public string BankName { get; set; }
        [DataMember]
        public string BankCode { get; set; }
        [DataMember]
        public string SMSTemplate { get; set; }
        [DataMember]
        public string TransactionType { get; set; }
    }
}
