/*
 * Searches aggregator AMS transactions by bank, merchant, aggregator, date range, amount range and
 * due range. Every filter is nullable, so unset ones stay null. The class derives from
 * SearchRequestBase rather than TransformRequestBase.
 */
using System;

using System.Runtime.Serialization;

using Framework.Definitions.Transform;

namespace Common.Message.TransactionMessages
{
    [DataContract]
    public class SearchAggAMSTransactionReq : SearchRequestBase
    {
        [DataMember]
        public long? BankId { get; set; }

        [DataMember]
        public int? MerchantRefID { get; set; }

        [DataMember]
        public long? AggregatorId { get; set; }

        /// <summary>
        /// The lowercase names are serialized exactly as written.
        /// </summary>
        [DataMember]
        public DateTime? startDate { get; set; }

        [DataMember]
        public DateTime? endDate { get; set; }

        [DataMember]
        public decimal? AmountFrom { get; set; }

        [DataMember]
        public decimal? AmountTo { get; set; }
        [DataMember]
        public decimal? DueFrom { get; set; }

        [DataMember]
        public decimal? DueTo { get; set; }
    }
}
