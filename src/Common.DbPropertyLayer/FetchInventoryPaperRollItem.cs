/*
 * Adds a BankName string to everything InventoryItemsPaperRoll holds.
 */
namespace Common.DbPropertyLayer
{
    public class FetchInventoryPaperRollItem : InventoryItemsPaperRoll
    {
        public string BankName { get; set; }
    }
}
