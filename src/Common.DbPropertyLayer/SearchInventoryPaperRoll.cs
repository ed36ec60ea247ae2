/*
 * Extends InventoryItemsPaperRoll with TotalCount, a decimal TotalQty and a BankName.
 */
namespace Common.DbPropertyLayer
{
    public class SearchInventoryPaperRoll : InventoryItemsPaperRoll
    {
        public virtual int TotalCount { get; set; }

        public virtual decimal TotalQty { get; set; }
        public virtual string BankName { get; set; }
    }
}
