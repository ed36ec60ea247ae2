/*
 * Links a group to one category code ID within a bank. Each row holds one such link.
 */
namespace Common.DbPropertyLayer
{
    public class GroupCategoryCodeRelation
    {
        public long Id { get; set; }

        public long GroupId { get; set; }

        public long BankId { get; set; }

        public int CategoryCodeId { get; set; }
    }
}
