/*
 * Holds one account row with its login fields, a URL, a merchant name and optional links to a bank
 * host and a merchant. It also holds the group category links that refer to it; no logic runs
 * beyond starting that set empty.
 */
using System;
using System.Collections.Generic;

namespace SOLRANEX.EntityDBHelper
{
    public partial class MPGSAccount
    {
        public MPGSAccount()
        {
            // Starts the set empty, so a new account can take links at once without a null check.
            this.GroupCategoryCodeAccounts = new HashSet<GroupCategoryCodeAccount>();
        }
    
        public long Id { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
        public string URL { get; set; }
        public string MerchantName { get; set; }
        public Nullable<int> MerchantRefID { get; set; }
        public bool IsDeleted { get; set; }
        public Nullable<long> BankHostId { get; set; }
        /// <summary>
        /// Nullable, so it has three states: true, false, and not set.
        /// </summary>
        public Nullable<bool> IsSubMerchant { get; set; }
    
        public virtual BankHost BankHost { get; set; }
        public virtual ICollection<GroupCategoryCodeAccount> GroupCategoryCodeAccounts { get; set; }
        public virtual Merchant Merchant { get; set; }
    }
}
