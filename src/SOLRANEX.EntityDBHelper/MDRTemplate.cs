/*
 * A rule set that belongs to one BankMDRTemplate through the non-nullable BankMDRTemplateId, for a
 * channel id. It has switches for five rule kinds, a RuleOrder string and an optional installment
 * flag, and the constructor creates its BankMDRExceptionals collection empty.
 */
namespace SOLRANEX.EntityDBHelper
{
    using System;
    using System.Collections.Generic;
    
    public partial class MDRTemplate
    {
        public MDRTemplate()
        {
            this.BankMDRExceptionals = new HashSet<BankMDRExceptional>();
        }
    
        public long Id { get; set; }
        public long BankMDRTemplateId { get; set; }
        public int ChanelId { get; set; }
        public bool IsBinRule { get; set; }
        public bool IsSeasonalRule { get; set; }
        public bool IsAmountRule { get; set; }
        public bool IsMIDRule { get; set; }
        public bool IsMCCRule { get; set; }
        public string RuleOrder { get; set; }
        /// <summary>
        /// IsInstallment is a nullable bool, so readers must decide how null counts. For example,
        /// IsInstallment == true treats null as false.
        /// </summary>
        public Nullable<bool> IsInstallment { get; set; }
    
        public virtual ICollection<BankMDRExceptional> BankMDRExceptionals { get; set; }
        public virtual BankMDRTemplate BankMDRTemplate { get; set; }
    }
}
