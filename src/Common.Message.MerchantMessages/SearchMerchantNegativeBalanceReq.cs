/*
 * Two balance search filters built on SearchRequestBase: one scoped by bank and merchant, the
 * other by merchant alone.
 */
using Common.DbPropertyLayer;
using System.Runtime.Serialization;

namespace Common.Message.MerchantMessages
{
    [DataContract]
    public class SearchMerchantNegativeBalanceReq : SearchRequestBase
    {
        [DataMember]
        public long BankId { get; set; }
        [DataMember]
        public long MerchantRefId { get; set; }
    }

    [DataContract]
    public class SearchMerchantBalanceReq : SearchRequestBase
    {
        [DataMember]
        public long MerchantRefId { get; set; }
    }
}
