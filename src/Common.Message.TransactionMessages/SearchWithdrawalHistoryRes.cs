/*
 * Returns WithdrawalHistorySearch rows, a total count and a DecimalFraction value; TotalCount is
 * set separately from the list, so it need not equal the list's length.
 */
using Common.DbPropertyLayer;
using Framework.Definitions.Transform;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Common.Message.TransactionMessages
{
    [DataContract]
    public class SearchWithdrawalHistoryRes : TransformResponseBase
    {
        [DataMember]
        public List<WithdrawalHistorySearch> TransactionlList { get; set; }

        [DataMember]
        public int TotalCount { get; set; }

        [DataMember]
        public int DecimalFraction { get; set; }

    }
}
