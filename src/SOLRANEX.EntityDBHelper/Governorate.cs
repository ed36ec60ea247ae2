/*
 * Entity for a named governorate that groups issuance place offices; the constructor starts that
 * collection empty.
 */
using System.Collections.Generic;

namespace SOLRANEX.EntityDBHelper
{
    public partial class Governorate
    {
        public Governorate()
        {
            IssuancePlaceOffices = new HashSet<IssuancePlaceOffice>();
        }
        
        public int Id { get; set; }
        public string Name { get; set; }
    
        public virtual ICollection<IssuancePlaceOffice> IssuancePlaceOffices { get; set; }
    }
}
