/*
 * Bank-level dashboard snapshot marked [Serializable]. It combines three TimelineChartModel series
 * with today's approved-transaction figures and merchant counters.
 */
using System;
using SOLRANEX.Utilities;

namespace Common.Message.DasboardMessages
{
    [Serializable]
    public class BankDashboard
    {
        public TimelineChartModel TransactionsPerDay { get; set; }

        public TimelineChartModel TransactionsAmountsPerDay { get; set; }

        public TimelineChartModel TerminalsTimeline { get; set; }

        public int UnHandledRequests { get; set; }

        public long TodayApprovedTransactions { get; set; }

        /// <summary>
        /// Nullable, so a day with no approved amount can be sent as null rather than as zero.
        /// </summary>
        public decimal? TodayApprovedTransactionsAmount { get; set; }

        public long MerchantCount { get; set; }

        public long ActiveMerchantCount { get; set; }

    }
}
