/*
 * A terminal type lookup, named by TypeName, that application versions, MDR settings and inventory
 * terminals refer to through the collections the constructor sets empty.
 */
using System;
using System.Collections.Generic;

namespace SOLRANEX.EntityDBHelper
{
    public partial class TerminalType
    {
        public TerminalType()
        {
            this.ApplicationVersions = new HashSet<ApplicationVersion>();
            this.BankMDRTemplates = new HashSet<BankMDRTemplate>();
            this.InventoryItems_InventoryTerminal = new HashSet<InventoryItems_InventoryTerminal>();
            this.MerchantMDRs = new HashSet<MerchantMDR>();
            this.MerchantMDRExceptionals = new HashSet<MerchantMDRExceptional>();
            this.MerchantMDRExpTemplates = new HashSet<MerchantMDRExpTemplate>();
        }
    
        public int Id { get; set; }
        public string TypeName { get; set; }
        /// <summary>
        /// TerminalTemplate_Id is an optional int with no matching navigation on this class.
        /// </summary>
        public Nullable<int> TerminalTemplate_Id { get; set; }
        /// <summary>
        /// InvetoryAllowed is a nullable bool, so null is a third state and code reading it must
        /// decide whether null counts as allowed.
        /// </summary>
        public Nullable<bool> InvetoryAllowed { get; set; }
    
        public virtual ICollection<ApplicationVersion> ApplicationVersions { get; set; }
        public virtual ICollection<BankMDRTemplate> BankMDRTemplates { get; set; }
        public virtual ICollection<InventoryItems_InventoryTerminal> InventoryItems_InventoryTerminal { get; set; }
        public virtual ICollection<MerchantMDR> MerchantMDRs { get; set; }
        public virtual ICollection<MerchantMDRExceptional> MerchantMDRExceptionals { get; set; }
        public virtual ICollection<MerchantMDRExpTemplate> MerchantMDRExpTemplates { get; set; }
    }
}
