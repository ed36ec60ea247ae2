/*
 * Flat join row pairing a group's ID and name with a category code's ID and name.
 */
namespace Common.DbPropertyLayer
{
    public class GroupsWithCategoryCodes
    {
        public long GroupId { get; set; }

        public string GroupName { get; set; }

        public int CategoryCodeId { get; set; }

        public string CategoryCodeName { get; set; }
    }
}
