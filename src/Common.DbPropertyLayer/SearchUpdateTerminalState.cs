/*
 * Adds TotalCount and SerialNumber to the fields inherited from Terminal.
 */
namespace Common.DbPropertyLayer
{
    public class SearchUpdateTerminalState : Terminal
    {
        public virtual int TotalCount { get; set; }
        public virtual string SerialNumber { get; set; }
    }
}
