/*
 * Holds a transaction number, an optional BEE transaction number and an optional transaction date.
 */
namespace SOLRANEX.EntityDBHelper
{
    using System;
    
    public class BEETransactionOrder
    {
        public long TransactionNo { get; set; }
        public Nullable<long> BEETransactionNo { get; set; }
        public Nullable<System.DateTime> TransactionDate { get; set; }
    }
}
