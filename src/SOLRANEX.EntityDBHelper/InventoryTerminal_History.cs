/*
 * One history entry for an inventory terminal, holding an action string, its date, the user and
 * notes. InventoryId links it to an InventoryItems_InventoryTerminal, whose
 * InventoryTerminal_History collection holds these entries, and TerminalStatusId links it to an
 * InventoryItemStatu.
 */
namespace SOLRANEX.EntityDBHelper
{
    using System;
    
    public partial class InventoryTerminal_History
    {
        public int Id { get; set; }
        public string Action { get; set; }
        public System.DateTime ActionDate { get; set; }
        public int UserId { get; set; }
        public string Notes { get; set; }
        public int TerminalStatusId { get; set; }
        public int InventoryId { get; set; }
    
        public virtual InventoryItems_InventoryTerminal InventoryItems_InventoryTerminal { get; set; }
        public virtual InventoryItemStatu InventoryItemStatu { get; set; }
        public virtual UserProfile UserProfile { get; set; }
    }
}
