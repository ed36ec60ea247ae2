/*
 * Entity holding the key, merchant and feature settings for one CyberSource account, plus its
 * links to group category code accounts and merchants. The constructor seeds both collections with
 * empty hash sets, so code can add to them before the entity is loaded or saved.
 */
using System;
using System.Collections.Generic;

namespace SOLRANEX.EntityDBHelper
{
    public partial class CyberSourceAccount
    {
        public CyberSourceAccount()
        {
            GroupCategoryCodeAccounts = new HashSet<GroupCategoryCodeAccount>();
            Merchants = new HashSet<Merchant>();
        }
        
        public long Id { get; set; }
        public string SecretKey { get; set; }
        public string KeyId { get; set; }
        public string MerchantId { get; set; }
        public string APIKey { get; set; }
        public string APIKeyIdentifier { get; set; }
        public string OrgUnitId { get; set; }
        public string FingerPrintOrgId { get; set; }
        public string SamsungPayServiceId { get; set; }
        public bool Is3ds2 { get; set; }
        public bool IsIgnoreDM { get; set; }
        public bool IsCallDMwithTxn { get; set; }
        public Nullable<int> MerchantRefID { get; set; }
        /// <summary>
        /// IsDeleted is nullable, so null is a separate value from false and any check on it has to
        /// handle both.
        /// </summary>
        public Nullable<bool> IsDeleted { get; set; }
        public Nullable<int> BankHostId { get; set; }
        public string ThirdPartyCertificationNumber { get; set; }
        public bool IsSubMerchant { get; set; }
        public string AggregatorId { get; set; }
    
        /// <summary>
        /// This single Merchant reference is a separate navigation property from the Merchants
        /// collection below.
        /// </summary>
        public virtual Merchant Merchant { get; set; }
        public virtual ICollection<GroupCategoryCodeAccount> GroupCategoryCodeAccounts { get; set; }
        public virtual ICollection<Merchant> Merchants { get; set; }
    }
}
