/*
 * Links a merchant to a terminal and optionally to a branch; NodeId is nullable, so a link may
 * name no terminal, and IsPrimary flags a link as primary.
 */
using System;

namespace SOLRANEX.EntityDBHelper
{
    public partial class TerminalMerchant
    {
        public long Id { get; set; }
        public int MerchantRefID { get; set; }
        public Nullable<int> NodeId { get; set; }
        public Nullable<long> MerchantBranchId { get; set; }
        public bool IsPrimary { get; set; }
    
        public virtual Merchant Merchant { get; set; }
        public virtual MerchantBranch MerchantBranch { get; set; }
        public virtual Terminal Terminal { get; set; }
    }
}
