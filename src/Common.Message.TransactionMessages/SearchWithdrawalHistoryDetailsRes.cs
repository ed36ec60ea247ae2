/*
 * Returns WithdrawalHistoryDetailsSearch rows with a total count and a DecimalFraction value;
 * apart from the row type it has the same shape as SearchWithdrawalHistoryRes.
 */
using Common.DbPropertyLayer;
using Framework.Definitions.Transform;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Common.Message.TransactionMessages
{
    [DataContract]
    public class SearchWithdrawalHistoryDetailsRes : TransformResponseBase
    {
        [DataMember]
        public List<WithdrawalHistoryDetailsSearch> TransactionlList { get; set; }

        [DataMember]
        public int TotalCount { get; set; }

        [DataMember]
        public int DecimalFraction { get; set; }

    }
}
