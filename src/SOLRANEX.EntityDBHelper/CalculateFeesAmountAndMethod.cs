/*
 * Pairs an optional bank id with an optional fees amount.
 */
namespace SOLRANEX.EntityDBHelper
{
    using System;
    
    public class CalculateFeesAmountAndMethod
    {
        public long ID { get; set; }
        public Nullable<long> BankId { get; set; }
        public Nullable<decimal> FeesAmount { get; set; }
    }
}
