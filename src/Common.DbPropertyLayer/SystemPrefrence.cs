/*
 * Holds an activity transaction threshold with its ActivityIsCount flag, an optional DateFrom to
 * DateTo range and an optional bank id.
 */
using System;

namespace Common.DbPropertyLayer
{
    public class SystemPrefrence
    {
        public virtual int Id { get; set; }
        public virtual decimal ActivityTransactionThreshold { get; set; }
        public virtual bool ActivityIsCount { get; set; }
        public virtual DateTime? DateFrom { get; set; }
        public virtual DateTime? DateTo { get; set; }
        public virtual long? BankId { get; set; }
    }
}
