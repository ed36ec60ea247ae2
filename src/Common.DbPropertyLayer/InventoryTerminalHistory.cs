/*
 * Records one action on an inventory terminal: an Action string, its date, the user, notes, a
 * terminal status id and the InventoryId it belongs to.
 */
using System;

namespace Common.DbPropertyLayer
{
    public class InventoryTerminalHistory
    {
        public virtual int Id { get; set; }
        public virtual string Action { get; set; }
        public virtual DateTime ActionDate { get; set; }
        public virtual int UserId { get; set; }
        public virtual string Notes { get; set; }
        public virtual int TerminalStatusId { get; set; }
        public virtual int InventoryId { get; set; }
        
    }
}
