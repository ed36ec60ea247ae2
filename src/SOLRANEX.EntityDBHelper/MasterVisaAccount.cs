/*
 * An account record holding two id strings and an IsMerchant flag. The merchants that point at it
 * through their MasterVisaAccount navigation are collected in Merchants, which the constructor
 * creates empty.
 */
namespace SOLRANEX.EntityDBHelper
{
    using System.Collections.Generic;
    
    public partial class MasterVisaAccount
    {
        public MasterVisaAccount()
        {
            this.Merchants = new HashSet<Merchant>();
        }
    
        public long Id { get; set; }
        public string AccountId { get; set; }
        public string MerchantAccountId { get; set; }
        public bool IsMerchant { get; set; }
    
        public virtual ICollection<Merchant> Merchants { get; set; }
    }
}
