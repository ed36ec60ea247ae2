/*
 * Tracks a decimal quantity of paper rolls at a location for an optional bank, with a collection
 * of InventoryItems_PaperRollHistory rows that the constructor creates empty.
 */
namespace SOLRANEX.EntityDBHelper
{
    using System;
    using System.Collections.Generic;
    
    public partial class InventoryItems_PaperRoll
    {
        public InventoryItems_PaperRoll()
        {
            this.InventoryItems_PaperRollHistory = new HashSet<InventoryItems_PaperRollHistory>();
        }
    
        public int Id { get; set; }
        public string Location { get; set; }
        /// <summary>
        /// Qty is decimal, so fractional amounts such as 2.5 are kept exactly rather than rounded
        /// as binary floating point.
        /// </summary>
        public decimal Qty { get; set; }
        public Nullable<long> BankId { get; set; }
        public bool IsDeleted { get; set; }
    
        public virtual Bank Bank { get; set; }
        public virtual ICollection<InventoryItems_PaperRollHistory> InventoryItems_PaperRollHistory { get; set; }
    }
}
