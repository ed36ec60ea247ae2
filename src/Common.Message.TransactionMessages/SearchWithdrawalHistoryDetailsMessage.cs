/*
 * Search request for withdrawal history details, filtered by a nullable history id and merchant
 * reference id.
 */
using Framework.Definitions.Transform;
using System.Runtime.Serialization;

namespace Common.Message.TransactionMessages
{
    [DataContract]
    public class SearchWithdrawalHistoryDetailsReq : SearchRequestBase
    {
        [DataMember]
        public long? WithdrawalHistoryId { get; set; }
        [DataMember]
        public long? MerchantRefId { get; set; }
    }
}
