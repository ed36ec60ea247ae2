/*
 * Carries an aggregator withdrawal request as a data contract: an optional amount, the
 * AggAMSTransactionSearch rows to act on, and an optional aggregator id.
 */
using Common.DbPropertyLayer;
using Framework.Definitions.Transform;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Common.Message.TransactionMessages
{
    [DataContract]
    public class AggMerchantWithdrawalReq : TransformRequestBase
    {
        [DataMember]
        public decimal? WithdrawalAmount { get; set; }
       
        /// <summary>
        /// The list has no initializer, so it stays null unless the caller assigns it.
        /// </summary>
        [DataMember]
        public List<AggAMSTransactionSearch> AggAMSMerchantBalance { get; set; }
        [DataMember]
        public long? AggregatorId { get; set; }
    }
}
