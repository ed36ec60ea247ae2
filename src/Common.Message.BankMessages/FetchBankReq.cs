/*
 * Lookup values for fetching one bank: an id, a name and a code, plus SMSTemplate and
 * TransactionType strings.
 */
using Framework.Definitions.Transform;
using System.Runtime.Serialization;

namespace Common.Message.BankMessages
{
    [DataContract]
    public class FetchBankReq : TransformRequestBase
    {
        /// <summary>
        /// A plain long, so it is 0 whenever the caller does not set it.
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
