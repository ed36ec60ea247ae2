/*
 * Records one MDR rule as applied to a transaction: BIN, date and amount ranges, merchant and
 * category keys, rate, flat part, limits, scheme, method and the resulting value. Every criterion
 * and value is nullable, so an unset bound is null rather than zero.
 */
using System;

namespace Common.DbPropertyLayer
{
    public class AggTransactionMDR
    {
        public virtual long Id { get; set; }

        public virtual long? TransactionId { get; set; }

        /// <summary>
        /// BinFrom and BinTo are nullable ints, so either end of the BIN range can be left open as
        /// null.
        /// </summary>
        public virtual int? BinFrom { get; set; }

        public virtual int? BinTo { get; set; }

        public virtual DateTime? DateFrom { get; set; }

        public virtual DateTime? DateTo { get; set; }

        public virtual decimal? AmountFrom { get; set; }

        public virtual decimal? AmountTo { get; set; }

        public virtual string MerchantId { get; set; }

        public virtual string MerchantCatCodeId { get; set; }

        public virtual decimal? MDRValue { get; set; }

        public virtual decimal? MaxMDRLimits { get; set; }

        public virtual decimal? MinMDRLimits { get; set; }

        public virtual decimal? MDRFlat { get; set; }

        public virtual string TahweelScheme { get; set; }

        public virtual string MDRCalculationMethod { get; set; }

        /// <summary>
        /// CalculatedValue is stored as given; this class does not derive it from MDRValue, MDRFlat
        /// or the limits.
        /// </summary>
        public virtual decimal? CalculatedValue { get; set; }

        public virtual DateTime? CreateDate { get; set; }
        public virtual decimal? AcqFees { get; set; }
    }
}
