/*
 * Holds a fee with a decimal Amount, an optional TransactionId, a Date and an integer FeeType
 * code; the constructor sets nothing.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Common.DbPropertyLayer
{
    public class TransactionFee
    {
        public TransactionFee()
        {
           
        }
        public virtual Int64 Id { get; set; }
        public virtual decimal Amount { get; set; }
        public virtual Nullable<Int64> TransactionId { get; set; }
        public virtual DateTime Date { get; set; }
        public virtual int FeeType { get; set; }
        
    }
}
