/*
 * Settings that hold a decimal ActivityTransactionThreshold, an ActivityIsCount flag, an optional
 * DateFrom to DateTo window and an optional BankId with its Bank navigation.
 */
using System;

namespace SOLRANEX.EntityDBHelper
{
    public partial class SystemPrefrence
    {
        public int Id { get; set; }
        public decimal ActivityTransactionThreshold { get; set; }
        public bool ActivityIsCount { get; set; }
        public Nullable<System.DateTime> DateFrom { get; set; }
        public Nullable<System.DateTime> DateTo { get; set; }
        public Nullable<long> BankId { get; set; }
    
        public virtual Bank Bank { get; set; }
    }
}
