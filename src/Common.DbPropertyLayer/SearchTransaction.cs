/*
 * Holds one flattened transaction with TotalCount and TotalAmount, merchant, branch and terminal
 * details, amounts with fee, tip, net and convenience parts, card and reference numbers, response
 * codes, refund and capture flags, contact fields, and currency data.
 */
using System;

namespace Common.DbPropertyLayer
{
    public class SearchTransaction
    {
        public virtual int TotalCount { get; set; }
        /// <summary>
        /// TotalAmount is a plain decimal and reads 0 when unset, unlike the nullable Amount.
        /// </summary>
        public decimal TotalAmount { get; set; }
        /// <summary>
        /// MerchantId is a nullable decimal, while MerchantRefId below is a separate non-nullable
        /// Int32.
        /// </summary>
        public virtual Nullable<decimal> MerchantId { get; set; }
        public virtual string MerchantName { get; set; }
        public virtual Nullable<DateTime> Date { get; set; }
        /// <summary>
        /// Amount, FeeAmount, TipAmount, TrxnNetAmount and ConvFees are nullable; adding null to a
        /// decimal yields null, so an unset value must be handled before doing arithmetic with it.
        /// </summary>
        public virtual Nullable<decimal> Amount { get; set; }
        public virtual Int64 ID { get; set; }
        public virtual string CardNo { get; set; }
        public virtual Int32 MerchantRefId { get; set; }
        public virtual Nullable<Int32> ResponseCode { get; set; }
        public virtual decimal TerminalId { get; set; }
        public virtual int TransactionMethodId { get; set; }
        public virtual int TxnTypeId { get; set; }
        public string TerminalType { get; set; }
        public int TerminalTypeId { get; set; }
        public string BranchName { get; set; }
        public string TerminalName { get; set; }
        public virtual Nullable<decimal> FeeAmount { get; set; }
        public virtual Nullable<decimal> TipAmount { get; set; }
        public virtual Nullable<decimal> TrxnNetAmount { get; set; }
        /// <summary>
        /// Null when no original transaction id is stored.
        /// </summary>
        public virtual Nullable<Int64> OriginalTxnId { get; set; }
        public virtual string TransactionTypeName { get; set; }
        public virtual bool IsRefund { get; set; }
        /// <summary>
        /// IsCaptured and IsOfflinePinValid are nullable, so readers must handle three states:
        /// true, false or not set.
        /// </summary>
        public virtual Nullable<bool> IsCaptured { get; set; }
        public virtual string STAN { get; set; }
        public virtual string URN { get; set; }
        public virtual Nullable<bool> IsOfflinePinValid { get; set; }
        public virtual string InvoiceNumber { get; set; }
        public virtual string InvoiceReference1 { get; set; }
        public virtual string ExternalReceiptNo { get; set; }
        /// <summary>
        /// RRN is held as a nullable decimal, so leading zeros are not kept; for example, 000123 is
        /// stored as 123.
        /// </summary>
        public virtual Nullable<decimal> RRN { get; set; }
        public virtual string Email { get; set; }
        public virtual string OrderId { get; set; }
        public virtual string Mobile { get; set; }
        public virtual string TransactionResponseCode { get; set; }
        public virtual string Currency { get; set; }
        public virtual string BillerNumber { get; set; }
        public virtual string AdditionalDataField { get; set; }

        public virtual string MerchantReference { get; set; }
        public virtual Nullable<decimal> ConvFees { get; set; }
        public virtual string AuthCode { get; set; }
        public virtual string MerchantAcquirerId { get; set; }
        public virtual string TahweelSchemeName { get; set; }



        /// <summary>
        /// CurrencyID, HostRefID and DecimalPlace are non-nullable and read 0 when not set.
        /// </summary>
        public virtual Int32 CurrencyID { get; set; }
        public virtual Int32 HostRefID { get; set; }
        public virtual Int32 DecimalPlace { get; set; }
    }
}
