/*
 * Adds a TotalCount to every Host field, including its credential strings.
 */
namespace Common.DbPropertyLayer
{
    public class SearchHost : Host
    {
        public virtual int TotalCount { get; set; }
    }
}
