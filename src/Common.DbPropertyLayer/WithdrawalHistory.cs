/*
 * One withdrawal record for an aggregator, with a date and a total amount; detail rows refer to it
 * through WithdrawalHistoryId.
 */
using System;

namespace Common.DbPropertyLayer
{
    public class WithdrawalHistory
    {
        public virtual long ID { get; set; }
        public virtual DateTime Date { get; set; }
        public virtual int AggregatorID { get; set; }
        public virtual decimal TotalAmount { get; set; }

    }
}
