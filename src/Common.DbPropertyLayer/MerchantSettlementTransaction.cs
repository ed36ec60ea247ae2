/*
 * Flat row describing one transaction for merchant settlement: order and receipt identifiers,
 * amount, fee and tip, card and cardholder data, terminal, merchant, branch and location names,
 * the MDR values computed for it, and refund links back to an original transaction. Most fields
 * are nullable. The non-nullable ones, ID, TxnTypeId, TerminalId, IsSVAAccount, IsRefund,
 * IsDTFInclude, DTFTxnActionCode, OriginalMerchantRefId and IsSettledByAggregator, read 0 or false
 * until they are set.
 */
using System;
using static Common.Constants.Enums;

namespace Common.DbPropertyLayer
{
    public class MerchantSettlementTransaction
    {
        public virtual long ID { get; set; }
        public virtual string OrderId { get; set; }
        public virtual Nullable<DateTime> Date { get; set; }
        public virtual Nullable<decimal> Amount { get; set; }
        public virtual Nullable<int> AcquirerId { get; set; }
        public virtual string MerchantName { get; set; }
        public virtual string Mobile { get; set; }
        public virtual string CardNo { get; set; }
        public virtual string PosConditionCode { get; set; }
        public virtual int TxnTypeId { get; set; }
        public virtual Nullable<int> MerchantRefId { get; set; }
        public virtual Nullable<int> ResponseCode { get; set; }
        public virtual string AuthCode { get; set; }
        public virtual Nullable<DateTime> HostDate { get; set; }
        /// <summary>
        /// TerminalId and MerchantId hold numeric ids as decimals; MerchantId may be null, while
        /// TerminalId reads 0 when unset.
        /// </summary>
        public virtual decimal TerminalId { get; set; }
        public virtual Nullable<short> CurrencyId { get; set; }
        public virtual Nullable<int> TransactionMethodId { get; set; }
        public virtual Nullable<int> HostRefId { get; set; }
        public virtual Nullable<decimal> MerchantId { get; set; }
        public virtual string CardHolderName { get; set; }
        public virtual string ExternalReceiptNo { get; set; }
        public virtual string STAN { get; set; }
        public virtual string ReceiptToken { get; set; }
        public virtual string Currency { get; set; }
        public virtual Nullable<int> AggregatorId { get; set; }
        public virtual Nullable<decimal> FeeAmount { get; set; }
        public virtual Nullable<decimal> TipAmount { get; set; }
        public virtual string TahweelMerchantID { get; set; }
        public virtual string MVisaAccountNumber { get; set; }
        public virtual string TerminalName { get; set; }
        public virtual Nullable<long> MerchantBranchId { get; set; }
        public virtual string MerchantBranchCode {get;set;}
        public virtual string MerchantAcquirerId { get; set; }
        public virtual string MerchantAddress { get; set; }
        public virtual Nullable<int> CategoryCodeID { get; set; }
        public virtual string CountryName { get; set; }
        public virtual string CityName { get; set; }
        public virtual string MerchantFinancialAccount { get; set; }
        public virtual bool IsSVAAccount { get; set; }
        /// <summary>
        /// MDRCalculatedValue, MDRCalculatedRate, MDRCalculationMethod and MDRCalculationFlat store
        /// how the MDR was worked out for this row; this class only holds them.
        /// </summary>
        public virtual Nullable<decimal> MDRCalculatedValue { get; set; }
        public virtual Nullable<decimal> MDRCalculatedRate { get; set; }
        public virtual string MDRCalculationMethod { get; set; }
        public virtual Nullable<decimal> MDRCalculationFlat { get; set; }
        public virtual Nullable<int> AcqFees { get; set; }
        public virtual string TransactionType { get; set; }
        public virtual Nullable<decimal> TotalTransactionAmount { get; set; }
        /// <summary>
        /// IsRefund works with OriginalMerchantRefId and OriginalTxnId to point at an earlier
        /// transaction. OriginalMerchantRefId is not nullable and reads 0 when unset, while
        /// OriginalTxnId can be null.
        /// </summary>
        public virtual bool IsRefund { get; set; } 
        public virtual bool IsDTFInclude { get; set; }
        public virtual int DTFTxnActionCode { get; set; }
        public virtual long OriginalMerchantRefId { get; set; }
        /// <summary>
        /// The only property in this class that is not virtual.
        /// </summary>
        public string TransactionReference { get; set; }
        public virtual Nullable<long> OriginalTxnId { get; set; }
        public virtual bool IsSettledByAggregator { get; set; }
    }
}
