/*
 * A named status shared by four inventory types: InventoryItem, InventoryItems_InventoryTerminal,
 * InventoryItems_SIMCard and InventoryTerminal_History each carry a single InventoryItemStatu
 * navigation. This class holds the reverse collections, which the constructor creates empty so
 * they are non-null on a new instance.
 */
namespace SOLRANEX.EntityDBHelper
{
    using System.Collections.Generic;
    
    public partial class InventoryItemStatu
    {
        public InventoryItemStatu()
        {
            this.InventoryItems = new HashSet<InventoryItem>();
            this.InventoryItems_InventoryTerminal = new HashSet<InventoryItems_InventoryTerminal>();
            this.InventoryItems_SIMCard = new HashSet<InventoryItems_SIMCard>();
            this.InventoryTerminal_History = new HashSet<InventoryTerminal_History>();
        }
    
        public int Id { get; set; }
        public string Name { get; set; }
    
        public virtual ICollection<InventoryItem> InventoryItems { get; set; }
        public virtual ICollection<InventoryItems_InventoryTerminal> InventoryItems_InventoryTerminal { get; set; }
        public virtual ICollection<InventoryItems_SIMCard> InventoryItems_SIMCard { get; set; }
        public virtual ICollection<InventoryTerminal_History> InventoryTerminal_History { get; set; }
    }
}
