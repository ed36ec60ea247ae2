/*
 * Filter input for a refund details query. Every ID and date filter is nullable, so each can be
 * left out, and DisplayStart and DisplayLength page the results.
 */
using System;

namespace Common.DbPropertyLayer
{
    public class GetAllMomoPayRefundTxnsDetailsModel
    {
        public long? MerchantRefId { get; set; }

        public long? TerminalNodeId { get; set; }

        public long? TransactionId { get; set; }

        public long? MasterTransactionId { get; set; }

        public DateTime? DateTime { get; set; }

        public int DisplayLength { get; set; }

        public int DisplayStart { get; set; }
    }
}
