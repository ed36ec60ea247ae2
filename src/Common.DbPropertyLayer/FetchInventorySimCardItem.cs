/*
 * Adds a BankName string to everything InventorySimCard holds.
 */
namespace Common.DbPropertyLayer
{
    public class FetchInventorySimCardItem : InventorySimCard
    {
        public string BankName { get; set; }
    }
}
