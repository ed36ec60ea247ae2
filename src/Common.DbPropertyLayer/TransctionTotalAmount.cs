/*
 * Holds an amount total and a fee total with a transaction count, keyed by transaction type id,
 * message type id and a currency description.
 */
using System;

namespace Common.DbPropertyLayer
{
    public class TransctionTotalAmount
    {
        public decimal TotalAmount { get; set; }
        public Int64 TransactionCount { get; set; }
        public int TransactionTypeID { get; set; }
        public int MessageTypeID { get; set; }
        public string CurrencyDescribtion { get; set; }
        public decimal TotalFee { get; set; }

    }
}
