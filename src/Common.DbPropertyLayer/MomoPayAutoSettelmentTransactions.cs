/*
 * Row marking a transaction for settlement, with settled and refund flags. SettelmentDate and
 * OriginalId are nullable, so they can stay empty.
 */
using System;

namespace Common.DbPropertyLayer
{
    public class MomoPayAutoSettelmentTransactions
    {
        public long Id { get; set; }
        public DateTime CreationDate { get; set; }
        public DateTime? SettelmentDate { get; set; }
        public long TransactionId { get; set; }
        public bool IsSettled { get; set; }
        public bool IsRefund { get; set; }
        public long? OriginalId { get; set; }
    }
}
