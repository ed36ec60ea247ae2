/*
 * A city row that belongs to a state through StateId and CountryState, and collects the merchant
 * branches located in it in a set that starts empty.
 */
using System;
using System.Collections.Generic;

namespace SOLRANEX.EntityDBHelper
{
    public partial class StateCity
    {
        public StateCity()
        {
            this.MerchantBranches = new HashSet<MerchantBranch>();
        }
    
        public long Id { get; set; }
        public string Name { get; set; }
        public long StateId { get; set; }
    
        public virtual CountryState CountryState { get; set; }
        public virtual ICollection<MerchantBranch> MerchantBranches { get; set; }
    }
}
