/*
 * Holds one exception row under a template. It pairs a rate and limits with optional bin, date and
 * amount ranges plus merchant and category ids, and ties to a terminal type. It can also carry an
 * installment count.
 */
using System;

namespace SOLRANEX.EntityDBHelper
{
    public partial class MerchantMDRExceptional
    {
        public long Id { get; set; }
        public long MerchantMDRExpTemplateId { get; set; }
        /// <summary>
        /// Each From/To pair is nullable, so either end of a range may be missing; read both before
        /// treating a pair as bounded.
        /// </summary>
        public Nullable<int> BinFrom { get; set; }
        public Nullable<int> BinTo { get; set; }
        public Nullable<System.DateTime> DateFrom { get; set; }
        public Nullable<System.DateTime> DateTo { get; set; }
        public Nullable<decimal> AmountFrom { get; set; }
        public Nullable<decimal> AmountTo { get; set; }
        /// <summary>
        /// Stored as strings here, unlike the int merchant ref ids kept in other rows.
        /// </summary>
        public string MerchantId { get; set; }
        public string MerchantCatCodeId { get; set; }
        /// <summary>
        /// Required, while the max and min limits and the flat part below may be null.
        /// </summary>
        public decimal MDRValue { get; set; }
        public Nullable<decimal> MaxMDRLimits { get; set; }
        public Nullable<decimal> MinMDRLimits { get; set; }
        public bool IsDeleted { get; set; }
        public System.DateTime CreateDate { get; set; }
        public Nullable<decimal> MDRFlat { get; set; }
        public string TahweelScheme { get; set; }
        public int TerminalTypeId { get; set; }
        /// <summary>
        /// Nullable, so rows saved without a Guid remain valid.
        /// </summary>
        public Nullable<System.Guid> MDRGuid { get; set; }
        public Nullable<int> InstallmentMonths { get; set; }
    
        public virtual MerchantMDRExpTemplate MerchantMDRExpTemplate { get; set; }
        public virtual TerminalType TerminalType { get; set; }
    }
}
