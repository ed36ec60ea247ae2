/*
 * Pairs a TransactionNo with a BEETransactionNo and an optional date, all as virtual properties.
 */
using System;

namespace Common.DbPropertyLayer
{
    public class BEETransactionOrder
    {
        public virtual long TransactionNo { get; set; }
        public virtual long BEETransactionNo { get; set; }
        public virtual Nullable<System.DateTime> TransactionDate { get; set; }
    }
}
