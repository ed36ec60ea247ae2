/*
 * Limits that a set of merchants shares: minimum amount and maximum limit per transaction, a daily
 * count, daily and monthly totals, an operating-hours window and an optional aggregator maximum.
 */
using System;
using System.Collections.Generic;

namespace SOLRANEX.EntityDBHelper
{
    public partial class TransactionLimit
    {
        public TransactionLimit()
        {
            this.Merchants = new HashSet<Merchant>();
        }
    
        public long Id { get; set; }
        public decimal MinTxnAmount { get; set; }
        public decimal MaxTxnLimit { get; set; }
        public int MaxTxnCountDay { get; set; }
        /// <summary>
        /// The hours are TimeSpan values, and nothing in this class requires From to come before
        /// To.
        /// </summary>
        public System.TimeSpan TxnOperationHourFrom { get; set; }
        public System.TimeSpan TxnOperationHourTo { get; set; }
        public decimal DailyLimitAmount { get; set; }
        public decimal MonthlyLimitAmount { get; set; }
        public Nullable<decimal> MaxLimitForAggregator { get; set; }
    
        public virtual ICollection<Merchant> Merchants { get; set; }
    }
}
