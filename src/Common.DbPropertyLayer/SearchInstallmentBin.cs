/*
 * Adds TotalCount, bank name and bank code to InstallmentBin for search result rows.
 */
namespace Common.DbPropertyLayer
{
    public class SearchInstallmentBin : InstallmentBin
    {
        public virtual int TotalCount { get; set; }
        public virtual string BankName { get; set; }
        public virtual string BankCode { get; set; }
    }
}
