/*
 * Entity describing a fee by integer type and value, with an optional percentage, its minimum and
 * maximum, an optional flat amount, a system flag and an optional bank link.
 */
using System;

namespace SOLRANEX.EntityDBHelper
{
    public partial class Fee
    {
        public long Id { get; set; }
        public int Type { get; set; }
        public int TypeValue { get; set; }
        public Nullable<decimal> Percentage { get; set; }
        public Nullable<decimal> PercentMax { get; set; }
        public Nullable<decimal> FlatFee { get; set; }
        public Nullable<decimal> PercentMin { get; set; }
        public Nullable<long> BankId { get; set; }
        public bool IsSystem { get; set; }
    
        public virtual Bank Bank { get; set; }
    }
}
