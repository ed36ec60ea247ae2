/*
 * Holds one aggregator account's contract reference and date, currency and fees, linked to a type
 * by AggregatorTypeId. Every property is virtual, so a subclass can override any of them.
 */
using System;

namespace Common.DbPropertyLayer
{
    public class AggregatorAccount
    {
        public virtual long Id { get; set; }
        public virtual string ContractRefNum { get; set; }
        public virtual Nullable<DateTime> ContractDate { get; set; }
        public virtual string Currency { get; set; }
        public virtual Nullable<decimal> MerchantServiceFee { get; set; }
        /// <summary>
        /// Unlike the two other fees, this one is not nullable and reads 0 until it is set.
        /// </summary>
        public virtual decimal TransactionFeePOS { get; set; }
        public virtual Nullable<decimal> TransactionFeeECommerce { get; set; }
        public virtual long AggregatorTypeId { get; set; }

    }
}
