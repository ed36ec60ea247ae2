/*
 * Holds a summed decimal fee and a 64-bit total count.
 */
using System;

namespace Common.DbPropertyLayer
{
    public class SMSFees
    {
        public decimal TotalFee { get; set; }
        public Int64 TotalCount { get; set; }
    }
}
