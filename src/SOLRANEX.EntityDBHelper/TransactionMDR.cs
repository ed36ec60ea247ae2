/*
 * Stores, per optional TransactionId, an MDR rule's inputs: BIN, date and amount bounds, merchant
 * and category codes, rate, flat amount, min and max limits, scheme and method, beside a
 * CalculatedValue and AcqFees.
 */
using System;

namespace SOLRANEX.EntityDBHelper
{
    public partial class TransactionMDR
    {
        public long Id { get; set; }
        public Nullable<long> TransactionId { get; set; }
        /// <summary>
        /// Every From and To bound is nullable, so readers must treat null as unset rather than
        /// assume zero.
        /// </summary>
        public Nullable<int> BinFrom { get; set; }
        public Nullable<int> BinTo { get; set; }
        public Nullable<System.DateTime> DateFrom { get; set; }
        public Nullable<System.DateTime> DateTo { get; set; }
        public Nullable<decimal> AmountFrom { get; set; }
        public Nullable<decimal> AmountTo { get; set; }
        public string MerchantId { get; set; }
        public string MerchantCatCodeId { get; set; }
        public Nullable<decimal> MDRValue { get; set; }
        public Nullable<decimal> MaxMDRLimits { get; set; }
        public Nullable<decimal> MinMDRLimits { get; set; }
        public Nullable<decimal> MDRFlat { get; set; }
        public string TahweelScheme { get; set; }
        public string MDRCalculationMethod { get; set; }
        public Nullable<decimal> CalculatedValue { get; set; }
        public Nullable<System.DateTime> CreateDate { get; set; }
        public Nullable<decimal> AcqFees { get; set; }
    }
}
