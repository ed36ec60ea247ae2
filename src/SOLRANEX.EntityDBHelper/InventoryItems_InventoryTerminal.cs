/*
 * Describes a terminal held in inventory: its type, optional model, optional terminal node, serial
 * number, purchase and deploy dates, status and optional bank. It also has a collection of history
 * entries, which the constructor creates empty.
 */
namespace SOLRANEX.EntityDBHelper
{
    using System;
    using System.Collections.Generic;
    
    public partial class InventoryItems_InventoryTerminal
    {
        public InventoryItems_InventoryTerminal()
        {
            this.InventoryTerminal_History = new HashSet<InventoryTerminal_History>();
        }
    
        /// <summary>
        /// Of the three terminal-related ids, only TerminalTypeId is a non-nullable int. Every
        /// instance therefore carries a type id (0 if never set), while the model and node ids may
        /// be null.
        /// </summary>
        public Nullable<int> TerminalNodeId { get; set; }
        public int TerminalTypeId { get; set; }
        public Nullable<int> TerminalModelId { get; set; }
        public string SerialNumber { get; set; }
        public System.DateTime PurchasedDate { get; set; }
        public Nullable<System.DateTime> DeployDate { get; set; }
        public int StatusID { get; set; }
        public bool IsDeleted { get; set; }
        public Nullable<long> BankId { get; set; }
        public int Id { get; set; }
    
        public virtual Bank Bank { get; set; }
        public virtual InventoryItemStatu InventoryItemStatu { get; set; }
        public virtual ICollection<InventoryTerminal_History> InventoryTerminal_History { get; set; }
        public virtual Terminal Terminal { get; set; }
        public virtual TerminalModel TerminalModel { get; set; }
        public virtual TerminalType TerminalType { get; set; }
    }
}
