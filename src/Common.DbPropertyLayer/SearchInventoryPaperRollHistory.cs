/*
 * Extends InventoryItemsPaperRollHistory with TotalCount, a FullName and a Location string.
 */
namespace Common.DbPropertyLayer
{
    public class SearchInventoryPaperRollHistory : InventoryItemsPaperRollHistory
    {
        public virtual int TotalCount { get; set; }

        public virtual string FullName { get; set; }
        public virtual string Location { get; set; }
    }
}
