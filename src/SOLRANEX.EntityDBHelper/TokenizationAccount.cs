/*
 * Account data with operator id, secret and API key strings, an int TokenizationType and an
 * optional TokenId, listing in Merchants, which starts empty, the merchants linked to it.
 */
using System;
using System.Collections.Generic;

namespace SOLRANEX.EntityDBHelper
{
    public partial class TokenizationAccount
    {
        public TokenizationAccount()
        {
            this.Merchants = new HashSet<Merchant>();
        }
    
        public long Id { get; set; }
        public string OperatorId { get; set; }
        public string SecretKey { get; set; }
        public string ApiKey { get; set; }
        public int TokenizationType { get; set; }
        public Nullable<long> TokenId { get; set; }
    
        public virtual ICollection<Merchant> Merchants { get; set; }
    }
}
