/*
 * Carries one AMS transaction row: its amounts and fees, settlement, withdrawal and suspect flags,
 * timestamps, an external reference and an optional link to a Merchant.
 */
using System;

namespace SOLRANEX.EntityDBHelper
{
    public partial class AMSTransaction
    {
        public long AMSTransactionId { get; set; }
        public long TxnId { get; set; }
        public int TransactionTypeId { get; set; }
        public decimal? Amount { get; set; }
        public decimal? CRDRType { get; set; }
        public decimal? MDRCalcValue { get; set; }
        public decimal? ConvFees { get; set; }
        public decimal? Tips { get; set; }
        public decimal? AcqFees { get; set; }
        /// <summary>
        /// NetAmount is nullable like the other money fields, and C# lifted arithmetic turns any
        /// sum with a null operand into null, so 100 plus a null Tips yields null, not 100.
        /// </summary>
        public decimal? NetAmount { get; set; }
        public DateTime? CreateDateTime { get; set; }
        public DateTime? UpdateDateTime { get; set; }
        public decimal? ConsumerAmount { get; set; }
        public bool IsSettled { get; set; }
        public int? MerchantRefID { get; set; }
        public bool? IsWithdrawal { get; set; }
        public bool? IsSuspect { get; set; }
        public DateTime? SuspectDate { get; set; }
        public string ExternalReferenceId { get; set; }

        public virtual Merchant Merchant { get; set; }
    }
}
