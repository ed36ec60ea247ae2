/*
 * Logs one refund step for a transaction, with its stage, status, reason and time; every field but
 * Id may be null.
 */
using System;

namespace SOLRANEX.EntityDBHelper
{
    public partial class MomoPayRefundTxnDetail
    {
        public int Id { get; set; }
        public Nullable<int> Stage { get; set; }
        public Nullable<int> Status { get; set; }
        public string Reason { get; set; }
        /// <summary>
        /// Long here, while other rows keep merchant ref ids as int.
        /// </summary>
        public Nullable<long> MerchantRefId { get; set; }
        public Nullable<long> TerminalNodeId { get; set; }
        public Nullable<long> TransactionId { get; set; }
        public Nullable<long> MasterTransactionId { get; set; }
        public Nullable<System.DateTime> DateTime { get; set; }
    }
}
