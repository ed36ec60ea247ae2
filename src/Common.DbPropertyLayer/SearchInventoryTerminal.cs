/*
 * Extends InventoryTerminal with Status and TerminalType as strings beside the inherited int ids,
 * plus TotalCount and four per-category count fields.
 */
namespace Common.DbPropertyLayer
{
    public class SearchInventoryTerminal : InventoryTerminal
    {
        public virtual int TotalCount { get; set; }
        public virtual string Status { get; set; }
        public virtual int TotalActive { get; set; }
        public virtual int TotalInMaintainence { get; set; }
        public virtual int TotalStock { get; set; }
        public virtual int TotalTerminatedLost { get; set; }
        public string TerminalType { get; set; }
    }
}
