/*
 * Records one terminal in inventory with a required TerminalTypeId and optional model and terminal
 * node links. It also holds the serial number, purchase and optional deploy dates, an int status,
 * an IsDeleted flag and an optional bank. SearchInventoryTerminal derives from it.
 */
using System;

namespace Common.DbPropertyLayer
{
    public class InventoryTerminal
    {
        public virtual int Id { get; set; }
        public virtual int? TerminalNodeId { get; set; }
        public virtual int TerminalTypeId { get; set; }
        public virtual int? TerminalModelId { get; set; }
        public virtual string SerialNumber { get; set; }
        public virtual DateTime PurchasedDate { get; set; }
        public virtual DateTime? DeployDate { get; set; }
        public virtual int StatusId { get; set; }
        public virtual bool IsDeleted { get; set; }
        public virtual long? BankId { get; set; }
    }
}
