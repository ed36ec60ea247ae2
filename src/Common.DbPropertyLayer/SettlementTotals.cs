/*
 * Holds sale and refund totals by count and by amount, each stored as a 32-bit int.
 */
namespace Common.DbPropertyLayer
{
    public class SettlementTotals
    {
        public int SaleTotalCount { get; set; }
        public int SaleTotalAmount { get; set; }
        public int RefundTotalCount { get; set; }
        public int RefundTotalAmount { get; set; }
    }
}
