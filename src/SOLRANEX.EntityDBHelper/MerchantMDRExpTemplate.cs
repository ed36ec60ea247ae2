/*
 * Groups exception rows for one settlement, channel and terminal type. Flags show which kinds of
 * rule the template uses, and RuleOrder holds their order as text. The flag names match the range
 * and id fields in MerchantMDRExceptional.
 */
using System;
using System.Collections.Generic;

namespace SOLRANEX.EntityDBHelper
{
    public partial class MerchantMDRExpTemplate
    {
        public MerchantMDRExpTemplate()
        {
            // Starts empty, so exception rows can be added to a new template before it is saved.
            this.MerchantMDRExceptionals = new HashSet<MerchantMDRExceptional>();
        }
    
        public long Id { get; set; }
        public int MerchantSettlementId { get; set; }
        public int ChanelId { get; set; }
        public bool IsBinRule { get; set; }
        public bool IsSeasonalRule { get; set; }
        public bool IsAmountRule { get; set; }
        public bool IsMIDRule { get; set; }
        public bool IsMCCRule { get; set; }
        /// <summary>
        /// Free text; nothing in this class checks that it matches the flags above.
        /// </summary>
        public string RuleOrder { get; set; }
        public int TerminalTypeId { get; set; }
        /// <summary>
        /// Nullable, unlike the other rule flags, so it can also be not set.
        /// </summary>
        public Nullable<bool> IsInstallment { get; set; }
    
        public virtual ICollection<MerchantMDRExceptional> MerchantMDRExceptionals { get; set; }
        public virtual MerchantSettlement MerchantSettlement { get; set; }
        public virtual TerminalType TerminalType { get; set; }
    }
}
