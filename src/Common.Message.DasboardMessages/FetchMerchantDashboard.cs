/*
 * FetchMerchantDashboardRes returns one MerchantDashboard plus a QR link string and a
 * DecimalFraction int. MerchantDashboard is a plain class in a second namespace block that gathers
 * balances, counts, timeline charts and recent transactions.
 */
using Common.DbPropertyLayer;
using Framework.Definitions;
using SOLRANEX.Utilities;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Common.Message.DasboardMessages
{
    using Framework = global::Framework;
    #region FetchMerchantDashboard

    [DataContract]
    public class FetchMerchantDashboardRes : Framework.Definitions.Transform.TransformResponseBase
    {
        [DataMember]
        public MerchantDashboard Dashboard { get; set; }

        [DataMember]
        public String QRLinkURL { get; set; }

        [DataMember]
        public int DecimalFraction { get; set; }
    }
    #endregion
}

namespace Common.Message.DasboardMessages
{
    /// <summary>
    /// It has no data-contract attributes, so DataContractSerializer treats it as a plain type and
    /// includes all its public read-write properties.
    /// </summary>
    public class MerchantDashboard
    {
        public decimal MerchantRefID { get; set; }

        public Int64 MerchantBranchId { get; set; }

        /// <summary>
        /// Value of current balance with the merchant
        /// </summary>
        public decimal MerchantBalance { get; set; }

        public bool IsSVA { get; set; }

        public TimelineChartModel TransactionsPerDay { get; set; }

        public TimelineChartModel TransactionsAmountsPerDay { get; set; }

        public TimelineChartModel TerminalsTimeline { get; set; }

        public List<DbPropertyLayer.Transaction> TerminalsLastTransactions { get; set; }

        public int UnHandledRequests { get; set; }

        public Int64 TodayApprovedTransactions { get; set; }

        /// <summary>
        /// Nullable, so it can hold null apart from 0, unlike TodayApprovedTransactions, which
        /// defaults to 0.
        /// </summary>
        public Decimal? TodayApprovedTransactionsAmount { get; set; }

        public bool IsBraroNia { get; set; }

        /// <summary>
        /// Set independently of MerchantBalance; nothing here keeps the two in step.
        /// </summary>
        public string MerchantBalanceFormatted { get; set; }
    }
}
