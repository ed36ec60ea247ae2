/*
 * Extends InventorySimCard with TotalCount, a StatusName and a TerminalId held as a string.
 */
namespace Common.DbPropertyLayer
{
    public class SearchInventorySimCard : InventorySimCard
    {
        public virtual int TotalCount { get; set; }
        public virtual string StatusName { get; set; }
        public virtual string TerminalId { get; set; }
    }
}
