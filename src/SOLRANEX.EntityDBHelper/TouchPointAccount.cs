/*
 * A sub-merchant id and name that the Merchants collection, empty on construction, links to any
 * number of merchants.
 */
using System;
using System.Collections.Generic;

namespace SOLRANEX.EntityDBHelper
{
    public partial class TouchPointAccount
    {
        public TouchPointAccount()
        {
            this.Merchants = new HashSet<Merchant>();
        }
    
        public long Id { get; set; }
        public string SubMerchantId { get; set; }
        public string SubMerchantName { get; set; }
    
        public virtual ICollection<Merchant> Merchants { get; set; }
    }
}
