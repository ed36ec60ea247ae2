/*
 * A severity lookup row; each MerchantRequest that points at it can be reached through
 * MerchantRequests, which the constructor sets to an empty set.
 */
using System;
using System.Collections.Generic;

namespace SOLRANEX.EntityDBHelper
{
    public partial class SupportTiecktSeverityType
    {
        public SupportTiecktSeverityType()
        {
            this.MerchantRequests = new HashSet<MerchantRequest>();
        }
    
        public int Id { get; set; }
        public string Name { get; set; }
    
        public virtual ICollection<MerchantRequest> MerchantRequests { get; set; }
    }
}
