/*
 * Adds BankName and TotalCount to the fields inherited from ConfParameter.
 */
namespace Common.DbPropertyLayer
{
    public class SearchConfParameter : ConfParameter
    {
        public string BankName { get; set; }
        public virtual int TotalCount { get; set; }
    }
}
