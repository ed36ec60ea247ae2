/*
 * Splits one payment between points and card, linking a point transaction to an optional card
 * transaction.
 */
using System;

namespace SOLRANEX.EntityDBHelper
{
    public partial class PointDetail
    {
        public long PointTransactionId { get; set; }
        public Nullable<long> CardTransactionId { get; set; }
        public string RedeemedTouchPoints { get; set; }
        public Nullable<long> TotalAmountByPoint { get; set; }
        public Nullable<long> TotalAmountByCard { get; set; }
    
        /// <summary>
        /// Two Transaction references sit here, one for each id above; check the mapping to see
        /// which is which.
        /// </summary>
        public virtual Transaction Transaction { get; set; }
        public virtual Transaction Transaction1 { get; set; }
    }
}
