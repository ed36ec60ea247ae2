/*
 * Holds transaction limits: a minimum amount, a per-transaction maximum, a daily count cap, an
 * operating window from TxnOperationHourFrom to TxnOperationHourTo as TimeSpan values, daily and
 * monthly amount caps, and an optional aggregator cap.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Common.DbPropertyLayer
{
    public class TransactionLimit
    {
        public virtual Int64 Id { get; set; }
        public virtual decimal MinTxnAmount { get; set; }
        public virtual decimal MaxTxnLimit { get; set; }
        public virtual int MaxTxnCountDay { get; set; }
        public virtual TimeSpan TxnOperationHourFrom { get; set; }
        public virtual TimeSpan TxnOperationHourTo { get; set; }

        public virtual decimal DailyLimitAmount { get; set; }
        public virtual decimal MonthlyLimitAmount { get; set; }
        public virtual decimal? MaxLimitForAggregator { get; set; }
    }
}
