/*
 * Records one quantity change for a paper-roll entry: when it happened, which user made it, the
 * decimal Qty, a TrxType string and a reason. Inventory_PaperRoll_Id links the change to its
 * entry.
 */
using System;

namespace Common.DbPropertyLayer
{
    public class InventoryItemsPaperRollHistory 
    {
        public virtual int Id { get; set; }
        public virtual DateTime ActionDate { get; set; }
        public virtual int UserId { get; set; }
        public virtual decimal Qty { get; set; }
        public virtual string TrxType { get; set; }
        public virtual string Reason { get; set; }
        public virtual int Inventory_PaperRoll_Id { get; set; }
    }

}
