/*
 * Returns AggAMSTransactionSearch rows, the same row type AggMerchantWithdrawalReq takes as input,
 * with a total count, total amount, total net amount and a DecimalFraction value.
 */
using Common.DbPropertyLayer;
using Framework.Definitions.Transform;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Common.Message.TransactionMessages
{
    [DataContract]
    public class SearchAggAMSTransactionRes : TransformResponseBase
    {
        [DataMember]
        public List<AggAMSTransactionSearch> TransactionlList { get; set; }

        [DataMember]
        public int TotalTransactionCount { get; set; }

        [DataMember]
        public decimal TotalTransactionAmount { get; set; }

        [DataMember]
        public decimal TotalTransactionNetAmount { get; set; }

        [DataMember]
        public int DecimalFraction { get; set; }
    }
}
