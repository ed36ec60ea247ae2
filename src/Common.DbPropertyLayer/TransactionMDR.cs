using System;
namespace Common.DbPropertyLayer
{
    /// <summary>
    /// Each range pair (BinFrom/BinTo, DateFrom/DateTo, AmountFrom/AmountTo) is nullable, so either
    /// end may be absent, and nothing in this class checks that From is not above To. The members
    /// mirror TransactionMDRInformation, where BinFrom and BinTo are non-nullable ints. Copying
    /// from it needs MDRCalculateValue mapped to CalculatedValue, since the names differ.
    /// </summary>
    public class TransactionMDR
    {
        /// <summary>
        /// Description gets or sets the Id.
        /// </summary>
        public virtual long Id { get; set; }
        /// <summary>
        /// Description gets or sets TransactionId.
        /// </summary>
        public virtual long? TransactionId { get; set; }
        /// <summary>
        /// Description gets or sets the BinFrom.
        /// </summary>
        public virtual int? BinFrom { get; set; }
        /// <summary>
        /// Description gets or sets the BinTo.
        /// </summary>
        public virtual int? BinTo { get; set; }
        /// <summary>
        /// Description gets or sets the DateFrom.
        /// </summary>
        public virtual DateTime? DateFrom { get; set; }
        /// <summary>
        /// Description gets or sets the DateTo.
        /// </summary>
        public virtual DateTime? DateTo { get; set; }
        /// <summary>
        /// Description gets or sets the AmountFrom.
        /// </summary>
        public virtual decimal? AmountFrom { get; set; }
        /// <summary>
        /// Description gets or sets the AmountTo.
        /// </summary>
        public virtual decimal? AmountTo { get; set; }
        /// <summary>
        /// MerchantId and MerchantCatCodeId are strings, so an unset value is null rather than
        /// zero.
        /// </summary>
        public virtual string MerchantId { get; set; }
        public virtual string MerchantCatCodeId { get; set; }
        /// <summary>
        /// Description gets or sets the MDRValue.
        /// </summary>
        public virtual decimal? MDRValue { get; set; }
        /// <summary>
        /// Description gets or sets the MaxMDRLimits.
        /// </summary>
        public virtual decimal? MaxMDRLimits { get; set; }
        /// <summary>
        /// Description gets or sets the MinMDRLimits.
        /// </summary>
        public virtual decimal? MinMDRLimits { get; set; }
        /// <summary>
        /// Description gets or sets the MDRFlat.
        /// </summary>
        public virtual decimal? MDRFlat { get; set; }
        /// <summary>
        /// Description gets or sets the TahweelScheme.
        /// </summary>
        public virtual string TahweelScheme { get; set; }
        /// <summary>
        /// Description gets or sets the MDRCalculationMethod.
        /// </summary>
        public virtual string MDRCalculationMethod { get; set; }
        /// <summary>
        /// Description gets or sets the CalculatedValue.
        /// </summary>
        public virtual decimal? CalculatedValue { get; set; }
        /// <summary>
        /// Description gets or sets the CreateDate.
        /// </summary>
        public virtual DateTime? CreateDate { get; set; }
        /// <summary>
        /// Description gets or sets the AcqFees.
        /// </summary>
        public virtual decimal? AcqFees { get; set; }
    }

}
