/*
 * Names one merchant category and holds the merchants and group relations that point to it.
 */
using System.Collections.Generic;

namespace SOLRANEX.EntityDBHelper
{
    public partial class MerchantCategoryCode
    {
        public MerchantCategoryCode()
        {
            // Both sets start empty, so callers can add to them directly; a null here would throw
            // on the first Add.
            this.GroupCategoryCodeRelations = new HashSet<GroupCategoryCodeRelation>();
            this.Merchants = new HashSet<Merchant>();
        }
    
        public int Id { get; set; }
        public string CatName { get; set; }
    
        public virtual ICollection<GroupCategoryCodeRelation> GroupCategoryCodeRelations { get; set; }
        public virtual ICollection<Merchant> Merchants { get; set; }
    }
}
