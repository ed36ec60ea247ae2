/*
 * Defines the chart results, a timeline model and a per-duration-category breakdown, plus totals
 * split by payment channel. Counts are ints and amounts are strings throughout, so amount
 * formatting is decided by the code that fills them.
 */
using System.Runtime.Serialization;
using SOLRANEX.Utilities;

namespace Common.Message.CubeMessages.PayLink
{
    [DataContract]
    public class BuildTransactionChartRes:PayLinkResponseBase
    {
        [DataMember]
        public TimelineChartModel TransactionsTimeline { get; set; }

        [DataMember]
        public TimelineChartByDurationType TransactionsByDurationCategory { get; set; }

        /// <summary>
        /// Each channel pairs an int count with a string amount; the all-transaction totals are
        /// separate fields and nothing here checks that they equal the sum of the channel totals.
        /// </summary>
        [DataMember]
        public int TotalCountAllTransaction { get; set; }

        [DataMember]
        public string TotalAmountAllTransaction { get; set; }

        [DataMember]
        public int TotalCountTahweelTransaction { get; set; }

        [DataMember]
        public string TotalAmountTahweelTransaction { get; set; }

        [DataMember]
        public int TotalCountPointTransaction { get; set; }

        [DataMember]
        public int TotalCountCardTransaction { get; set; }

        [DataMember]
        public string TotalAmountCardTransaction { get; set; }

        /// <summary>
        /// The point amount is declared apart from its count, but it still pairs with
        /// TotalCountPointTransaction.
        /// </summary>
        [DataMember]
        public string TotalAmountPointTransaction { get; set; }

        [DataMember]
        public int TotalCountmVisaTransaction { get; set; }

        [DataMember]
        public string TotalAmountmVisaTransaction { get; set; }

        [DataMember]
        public int TotalCountCashTransaction { get; set; }

        [DataMember]
        public string TotalAmountCashTransaction { get; set; }

        [DataMember]
        public int TotalCountDisputeTransaction { get; set; }

        [DataMember]
        public string TotalAmountDisputeTransaction { get; set; }

        /// <summary>
        /// Tips have an amount but no matching count member.
        /// </summary>
        [DataMember]
        public string TotalAmountTipsTransaction { get; set; }

        [DataMember]
        public bool IsDays { get; set; }
    }
}
