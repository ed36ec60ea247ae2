/*
 * Wallet account row identified by mobile number and identification details, with a parent flag, a
 * parent number, a deleted flag, location references and the merchants linked to it.
 */
using System;
using System.Collections.Generic;

namespace SOLRANEX.EntityDBHelper
{
    public partial class WalletAccount
    {
        /// <summary>
        /// Starts Merchants as an empty HashSet so merchants can be added at once.
        /// </summary>
        public WalletAccount()
        {
            this.Merchants = new HashSet<Merchant>();
        }
    
        public long Id { get; set; }
        public bool IsParent { get; set; }
        public string MobileNumber { get; set; }
        public int IdentificationType { get; set; }
        public string IdentificationNumber { get; set; }
        public string NationalId { get; set; }
        public string ParentMsisdn { get; set; }
        public bool IsDeleted { get; set; }
        public string MerchantIdTahweel { get; set; }
        public Nullable<int> GovernorateId { get; set; }
        public Nullable<int> IssuancePlaceOfficeId { get; set; }
    
        public virtual ICollection<Merchant> Merchants { get; set; }
    }
}
