/*
 * Holds a paper-roll stock entry with a location, a decimal quantity, an optional bank and an
 * IsDeleted flag.
 */
namespace Common.DbPropertyLayer
{
    public class InventoryItemsPaperRoll
    {
        public virtual int Id { get; set; }
        public virtual string Location { get; set; }
        public virtual decimal Qty { get; set; }
        public virtual long? BankId { get; set; }
        public virtual bool IsDeleted { get; set; }
    }
    
}
