/*
 * Records one MDR calculation for a transaction: the bin, date and amount ranges, merchant and
 * category codes, rate, flat amount, limits, method and the resulting CalculatedValue.
 */
using System;

namespace SOLRANEX.EntityDBHelper
{
    public partial class AggTransactionMDR
    {
        public long Id { get; set; }
        public long? TransactionId { get; set; }
        public int? BinFrom { get; set; }
        public int? BinTo { get; set; }
        public DateTime? DateFrom { get; set; }
        public DateTime? DateTo { get; set; }
        public decimal? AmountFrom { get; set; }
        public decimal? AmountTo { get; set; }
        public string MerchantId { get; set; }
        public string MerchantCatCodeId { get; set; }
        public decimal? MDRValue { get; set; }
        public decimal? MaxMDRLimits { get; set; }
        public decimal? MinMDRLimits { get; set; }
        public decimal? MDRFlat { get; set; }
        public string TahweelScheme { get; set; }
        public string MDRCalculationMethod { get; set; }
        public decimal? CalculatedValue { get; set; }
        public DateTime CreateDate { get; set; }
        /// <summary>
        /// Unlike the decimal fee fields, AcqFees is a whole number, so a decimal must be cast to
        /// store it, which drops the fraction (2.75 becomes 2).
        /// </summary>
        public int? AcqFees { get; set; }

        public virtual Transaction Transaction { get; set; }
    }
}
