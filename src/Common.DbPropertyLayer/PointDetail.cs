/*
 * Records a point transaction ID, an optional card transaction ID, the redeemed points as text,
 * and long totals paid by point and by card.
 */
using System;

namespace Common.DbPropertyLayer
{
    public class PointDetail
    {
        public virtual long PointTransactionId { get; set; }
        public virtual Nullable<long> CardTransactionId { get; set; }
        public virtual string RedeemedTouchPoints { get; set; }
        public virtual long TotalAmountByPoint { get; set; }
        public virtual long TotalAmountByCard { get; set; }
    }
}
