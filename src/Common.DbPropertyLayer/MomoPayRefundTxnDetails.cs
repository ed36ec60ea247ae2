/*
 * Refund row: stage, status and reason, merchant and terminal, transaction and master IDs, a date,
 * amounts in long units, and TotalCount for paged lists.
 */
using System;

namespace Common.DbPropertyLayer
{
    public class MomoPayRefundTxnDetails
    {
        public long Id { get; set; }

        public int Stage { get; set; }

        public int Status { get; set; }

        public string Reason { get; set; }

        public long MerchantRefId { get; set; }

        public long TerminalNodeId { get; set; }

        public long? TransactionId { get; set; }

        public long? MasterTransactionId { get; set; }

        public DateTime? DateTime { get; set; }

        public int TotalCount { get; set; }

        public long TransactionAmount { get; set; }

        /// <summary>
        /// Delivery and logistic amounts are nullable, unlike TransactionAmount, so code summing
        /// them must handle null.
        /// </summary>
        public long? TransactionDeliveryAmount { get; set; }

        public long? TransactionLogisticFees { get; set; }

    }
}
