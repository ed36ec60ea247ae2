/*
 * Holds one account's credentials and secret hash key, with an optional merchant and bank host. It
 * is also linked to a set of merchants and group category links.
 */
using System;
using System.Collections.Generic;

namespace SOLRANEX.EntityDBHelper
{
    public partial class MiGSAccount
    {
        public MiGSAccount()
        {
            this.GroupCategoryCodeAccounts = new HashSet<GroupCategoryCodeAccount>();
            // Both sets start empty so links can be added before the account is saved.
            this.Merchants = new HashSet<Merchant>();
        }
    
        public long Id { get; set; }
        public string AMAMerchantId { get; set; }
        public string AMAUser { get; set; }
        public string AMAPassword { get; set; }
        public string AMAAccessCode { get; set; }
        public string AMASecretHashKey { get; set; }
        public Nullable<int> MerchantRefID { get; set; }
        public bool IsDeleted { get; set; }
        public Nullable<long> BankHostId { get; set; }
    
        public virtual BankHost BankHost { get; set; }
        public virtual ICollection<GroupCategoryCodeAccount> GroupCategoryCodeAccounts { get; set; }
        /// <summary>
        /// A collection and a single reference to Merchant sit side by side, so they are two
        /// separate links; the single one is the one next to MerchantRefID.
        /// </summary>
        public virtual ICollection<Merchant> Merchants { get; set; }
        public virtual Merchant Merchant { get; set; }
    }
}
