/*
 * A terminal model name, optionally tied by id to a template and a terminal type, with the
 * inventory terminals of that model kept in a collection that starts empty.
 */
using System;
using System.Collections.Generic;

namespace SOLRANEX.EntityDBHelper
{
    public partial class TerminalModel
    {
        public TerminalModel()
        {
            this.InventoryItems_InventoryTerminal = new HashSet<InventoryItems_InventoryTerminal>();
        }
    
        public int Id { get; set; }
        public string ModelName { get; set; }
        public Nullable<int> TerminalTemplate_Id { get; set; }
        public Nullable<int> TerminalTypeId { get; set; }
    
        public virtual ICollection<InventoryItems_InventoryTerminal> InventoryItems_InventoryTerminal { get; set; }
    }
}
