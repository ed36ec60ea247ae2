/*
 * Represents one row of a transaction search grid: merchant, date, amount, card number, response
 * code, terminal and branch labels, fees, net amount, currency and an optional original
 * transaction link. TotalCount and TotalAmount are repeated on each row.
 */
using System;

namespace Common.DbPropertyLayer
{
    public class SearchTransactionGrid
    {
        public virtual int TotalCount { get; set; }
        /// <summary>
        /// TotalAmount, TerminalType, BranchName and TerminalName are not virtual, so an overriding
        /// subclass or proxy leaves them as plain properties.
        /// </summary>
        public decimal TotalAmount { get; set; }
        public virtual decimal? MerchantId { get; set; }
        public virtual string MerchantName { get; set; }
        public virtual DateTime? Date { get; set; }
        public virtual decimal? Amount { get; set; }
        public virtual long ID { get; set; }
        public virtual string CardNo { get; set; }
        public virtual int? ResponseCode { get; set; }
        public virtual decimal TerminalId { get; set; }
        public virtual int TxnTypeId { get; set; }
        public string TerminalType { get; set; }
        public String BranchName { get; set; }
        public string TerminalName { get; set; }
        public virtual decimal? FeeAmount { get; set; }
        public virtual decimal? TipAmount { get; set; }

        public virtual decimal? TrxnNetAmount { get; set; }

        public virtual long? OriginalTxnId { get; set; }
        public virtual string TransactionTypeName { get; set; }
        public virtual string TransactionResponseCode { get; set; }
        public virtual string Currency { get; set; }
        public virtual decimal? ConvFees { get; set; }
        /// <summary>
        /// DecimalPlace is nullable here but a plain int in SearchApprovalBatchDetail, so a reader
        /// of this class must handle null.
        /// </summary>
        public virtual int? DecimalPlace { get; set; }
        public virtual string URN { get; set; }
    }
}
