/*
 * Lookup row naming one kind of merchant request in two languages, with the requests of that kind.
 */
using System.Collections.Generic;

namespace SOLRANEX.EntityDBHelper
{
    public partial class MerchantRequestType
    {
        public MerchantRequestType()
        {
            // Starts empty so requests can be attached to a new type.
            this.MerchantRequests = new HashSet<MerchantRequest>();
        }
    
        public int Id { get; set; }
        public string RequestName { get; set; }
        public string RequestNameAr { get; set; }
    
        public virtual ICollection<MerchantRequest> MerchantRequests { get; set; }
    }
}
