/*
 * Join entity linking a group category code to a merchant category code within a bank, with
 * navigation properties for all three.
 */
namespace SOLRANEX.EntityDBHelper
{
    public partial class GroupCategoryCodeRelation
    {
        public long Id { get; set; }
        public long GroupId { get; set; }
        public int CategoryCodeId { get; set; }
        public long BankId { get; set; }
    
        public virtual Bank Bank { get; set; }
        public virtual GroupCategoryCode GroupCategoryCode { get; set; }
        public virtual MerchantCategoryCode MerchantCategoryCode { get; set; }
    }
}
