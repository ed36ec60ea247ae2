/*
 * Has the same fields as BankMDRExceptional, linked by MerchantMDRExpTemplateId instead of
 * MDRTemplateId: BIN, date and amount ranges, merchant and category code, scheme, installment
 * months, MDR values and limits. It adds TerminalTypeId and an MDRGuid.
 */
using System;

namespace Common.DbPropertyLayer
{
    public class MerchantMDRExceptional
    {
        public virtual long Id { get; set; }
        public virtual long MerchantMDRExpTemplateId { get; set; }
        public virtual int BinFrom { get; set; }
        public virtual int BinTo { get; set; }
        public virtual Nullable<System.DateTime> DateFrom { get; set; }
        public virtual Nullable<System.DateTime> DateTo { get; set; }
        public virtual Nullable<decimal> AmountFrom { get; set; }
        public virtual Nullable<decimal> AmountTo { get; set; }
        public virtual string MerchantId { get; set; }
        public virtual string MerchantCatCodeId { get; set; }
        public virtual decimal MDRValue { get; set; }
        public virtual decimal MaxMDRLimits { get; set; }
        public virtual decimal MinMDRLimits { get; set; }
        public virtual Nullable<bool> IsDeleted { get; set; }
        public virtual Nullable<System.DateTime> CreateDate { get; set; }
        public virtual decimal MDRFlat { get; set; }
        public virtual string TahweelScheme { get; set; }
        /// <summary>
        /// TerminalTypeId, InstallmentMonths and MDRGuid are not virtual, unlike the rest of the
        /// class, so a subclass cannot override them.
        /// </summary>
        public int TerminalTypeId { get; set; }
        public int InstallmentMonths { get; set; }

        public Guid MDRGuid { get; set; }
    }
}
