/*
 * One exceptional MDR entry under a template (MDRTemplateId), narrowed by BIN range, date range,
 * amount range, merchant id, merchant category code, scheme and installment months, and carrying
 * MDRValue, MDRFlat and min and max limits. Date and amount bounds are nullable, so each can be
 * left unset, while the BIN bounds and installment months are ints that default to 0.
 */
using System;

namespace Common.DbPropertyLayer
{
    public class BankMDRExceptional
    {
        public virtual long Id { get; set; }
        public virtual long MDRTemplateId { get; set; }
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
        /// <summary>
        /// Nullable bool, so it has three states: true, false or no value.
        /// </summary>
        public virtual Nullable<bool> IsDeleted { get; set; }
        public virtual Nullable<System.DateTime> CreateDate { get; set; }
        public virtual decimal MDRFlat { get; set; }
        public virtual string TahweelScheme { get; set; }
        public virtual int InstallmentMonths { get; set; }
    }


    
}
