/*
 * Extends InventoryTerminalHistory with TotalCount, plus Status and UserName as plain strings.
 */
namespace Common.DbPropertyLayer
{
    public class SearchInventoryTerminalHistory : InventoryTerminalHistory
    {
        public int TotalCount { get; set; }
        public string Status { get; set; }
        public string UserName { get; set; }
    }
}
