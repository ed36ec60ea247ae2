/*
 * Extends TransactionData with host, response code and method names, approved sale, void and
 * refund totals by count and amount, overall amount and fee totals, a token flag, refund details,
 * and point and card totals.
 */
using System;

namespace Common.DbPropertyLayer
{
    public class SearchTransactionByDate : TransactionData
    {
        public String HostName { get; set; }
        public String TransactionResponseCode { get; set; }
        public String TransactionMethod { get; set; }
        public virtual int TotalCount { get; set; }
        public virtual int TotalCountApprovedSale { get; set; }
        /// <summary>
        /// Each virtual int count is followed by its non-virtual decimal amount, for sale, void and
        /// refund in turn.
        /// </summary>
        public decimal TotalAmntApprovedSale { get; set; }
        public virtual int TotalCountApprovedVoid { get; set; }
        public decimal TotalAmntApprovedVoid { get; set; }
        public virtual int TotalCountApprovedRefund { get; set; }
        public decimal TotalAmntApprovedRefund { get; set; }
        public string TerminalType { get; set; }
        public decimal TotalAmount { get; set; }
        public decimal TotalFeesAmount { get; set; }
        public bool HasToken { get; set; }

        public String RefundReason { get; set; }
        public Int32? RefundSource { get; set; }
        public String RefundUserCreatorName { get; set; }
        public long? NPSSettlementLastTransactionId { get; set; }

        /// <summary>
        /// These two totals are nullable 64-bit integers, not decimals, so they carry no fractional
        /// part.
        /// </summary>
        public System.Nullable<Int64> TotalAmountByPoint { get; set; }
        public System.Nullable<Int64> TotalAmountByCard { get; set; }

    }
}
