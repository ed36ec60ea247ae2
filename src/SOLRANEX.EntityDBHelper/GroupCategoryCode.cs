/*
 * Entity for a named group of category codes under one bank, with a count of auto-settlement days.
 */
using System.Collections.Generic;

namespace SOLRANEX.EntityDBHelper
{
    public partial class GroupCategoryCode
    {
        public GroupCategoryCode()
        {
            // Both collections start as empty hash sets, so relations and accounts can be added
            // before the entity is saved.
            GroupCategoryCodeRelations = new HashSet<GroupCategoryCodeRelation>();
            GroupCategoryCodeAccounts = new HashSet<GroupCategoryCodeAccount>();
        }

        public long Id { get; set; }
        public string GroupName { get; set; }
        /// <summary>
        /// BankId is a plain value here, with no Bank navigation property on this type.
        /// </summary>
        public long BankId { get; set; }
        public int AutoSettlementDays { get; set; }
    
        public virtual ICollection<GroupCategoryCodeRelation> GroupCategoryCodeRelations { get; set; }
        public virtual ICollection<GroupCategoryCodeAccount> GroupCategoryCodeAccounts { get; set; }
    }
}
