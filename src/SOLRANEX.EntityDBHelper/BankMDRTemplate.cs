/*
 * Names a bank's MDR template for one terminal type and gathers the MDRTemplate rows and merchants
 * that belong to it, with a deleted flag and create and update times.
 */
namespace SOLRANEX.EntityDBHelper
{
    using System;
    using System.Collections.Generic;
    
    public class BankMDRTemplate
    {
        public long Id { get; set; }
        public long BankId { get; set; }
        public string TemplateName { get; set; }
        public bool IsDeleted { get; set; }
        public System.DateTime CreateDate { get; set; }
        public System.DateTime UpdateDate { get; set; }
        public int TerminalTypeId { get; set; }
    
        public virtual TerminalType TerminalType { get; set; }
        public virtual ICollection<MDRTemplate> MDRTemplates { get; set; }
        public virtual ICollection<Merchant> Merchants { get; set; }

        /// <summary>
        /// Both collections start as empty HashSets, never null.
        /// </summary>
        public BankMDRTemplate()
        {
            this.MDRTemplates = new HashSet<MDRTemplate>();
            this.Merchants = new HashSet<Merchant>();
        }
    }
}
