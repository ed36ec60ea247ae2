/*
 * One fee Amount of an int FeeType at a Date, optionally tied to a transaction by id.
 */
using System;

namespace SOLRANEX.EntityDBHelper
{
    public partial class TransactionFee
    {
        public long Id { get; set; }
        public decimal Amount { get; set; }
        public Nullable<long> TransactionId { get; set; }
        public System.DateTime Date { get; set; }
        public int FeeType { get; set; }
    }
}
