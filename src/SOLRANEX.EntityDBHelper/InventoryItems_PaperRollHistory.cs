/*
 * One history row for a paper-roll record: who acted (UserId beside the UserProfile navigation),
 * when, a decimal Qty, a TrxType string and a reason. Inventory_PaperRoll_Id sits beside the
 * InventoryItems_PaperRoll navigation.
 */
namespace SOLRANEX.EntityDBHelper
{
    using System;
    
    public partial class InventoryItems_PaperRollHistory
    {
        public int Id { get; set; }
        public System.DateTime ActionDate { get; set; }
        public int UserId { get; set; }
        public decimal Qty { get; set; }
        public string TrxType { get; set; }
        public string Reason { get; set; }
        public int Inventory_PaperRoll_Id { get; set; }
    
        public virtual InventoryItems_PaperRoll InventoryItems_PaperRoll { get; set; }
        public virtual UserProfile UserProfile { get; set; }
    }
}
