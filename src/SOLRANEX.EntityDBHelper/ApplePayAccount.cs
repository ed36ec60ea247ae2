/*
 * Holds an internal merchant identifier and the merchants using it, creating that collection empty
 * at construction so it can be added to without a null check.
 */
using System.Collections.Generic;

namespace SOLRANEX.EntityDBHelper
{
    public partial class ApplePayAccount
    {
        public ApplePayAccount()
        {
            Merchants = new HashSet<Merchant>();
        }

        public long Id { get; set; }
        public string InternalMerchantIdentifier { get; set; }

        public virtual ICollection<Merchant> Merchants { get; set; }
    }
}
