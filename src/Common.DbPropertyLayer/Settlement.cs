/*
 * Holds a settlement row: batch id, sale and refund counts and totals, the terminal and merchant
 * it is tied to, and an optional date.
 */
using System;

namespace Common.DbPropertyLayer
{
    public class Settlement
    {
        public virtual int Id { get; set; }
        public virtual int BatchId { get; set; }
        public virtual int SalesCount { get; set; }
        /// <summary>
        /// SaleTotals and RefundTotals are integers, while Transaction.Amount is a decimal, so a
        /// decimal sum needs an explicit conversion to be stored here.
        /// </summary>
        public virtual int SaleTotals
        { get; set; }
        public virtual int RefundTotals { get; set; }
        public virtual int RefundCount { get; set; }
        /// <summary>
        /// TerminalId is a decimal, as in Transaction, and is separate from the integer
        /// TerminalNodeId.
        /// </summary>
        public virtual Decimal TerminalId { get; set; }
        public virtual int MerchantRefId { get; set; }
        public virtual DateTime? Date { get; set; }
        public virtual int TerminalNodeId { get; set; }
        public virtual decimal? MerchantId { get; set; }
    }
}
