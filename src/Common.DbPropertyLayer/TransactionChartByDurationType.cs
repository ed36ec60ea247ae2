/*
 * One chart point: a group label and its decimal total amount.
 */
namespace Common.DbPropertyLayer
{
    public class TransactionChartByDurationType
    {
        public virtual string GroupName { get; set; }
        public virtual decimal TotalAmount { get; set; }
    }
}
