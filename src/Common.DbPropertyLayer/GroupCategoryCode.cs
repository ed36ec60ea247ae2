/*
 * Names a group under a bank and gives its auto-settlement day count as an int.
 */
namespace Common.DbPropertyLayer
{
    public class GroupCategoryCode
    {
        public long Id { get; set; }

        public string GroupName { get; set; }

        public long BankId { get; set; }

        public int AutoSettlementDays { get; set; }
    }
}
