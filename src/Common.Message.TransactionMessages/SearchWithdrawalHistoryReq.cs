/*
 * Searches withdrawal history by an optional aggregator and date range on top of
 * SearchRequestBase; the lowercase date names are also the wire names.
 */
using System;
using System.Runtime.Serialization;
using Framework.Definitions.Transform;


namespace Common.Message.TransactionMessages
{
    [DataContract]
    public class SearchWithdrawalHistoryReq : SearchRequestBase
    {
        [DataMember]
        public long? AggregatorId { get; set; }

        [DataMember]
        public DateTime? startDate { get; set; }

        [DataMember]
        public DateTime? endDate { get; set; }
    }

}
