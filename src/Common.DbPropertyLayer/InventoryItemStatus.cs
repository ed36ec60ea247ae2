/*
 * Holds a status as an int Id and a Name.
 */
namespace Common.DbPropertyLayer
{
    public class InventoryItemStatus
    {
        public virtual int Id { get; set; }
        public virtual string Name { get; set; }
    }
}
