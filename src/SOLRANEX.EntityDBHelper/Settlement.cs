/*
 * One settlement record per batch: sale and refund counts and totals as integers, with terminal
 * and merchant identifiers, the node id and an optional date.
 */
using System;

namespace SOLRANEX.EntityDBHelper
{
    public partial class Settlement
    {
        public int Id { get; set; }
        public int BatchId { get; set; }
        public int SalesCount { get; set; }
        public int SaleTotals { get; set; }
        public int RefundTotals { get; set; }
        public int RefundCount { get; set; }
        public decimal TerminalId { get; set; }
        public int MerchantRefId { get; set; }
        public Nullable<System.DateTime> Date { get; set; }
        public int TerminalNodeId { get; set; }
        public Nullable<decimal> MerchantId { get; set; }
    }
}
