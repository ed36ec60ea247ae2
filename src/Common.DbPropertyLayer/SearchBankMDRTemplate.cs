/*
 * Adds TotalCount and BankName to BankMDRTemplate for search result rows.
 */
namespace Common.DbPropertyLayer
{
    public class SearchBankMDRTemplate : BankMDRTemplate
    {
        public virtual int TotalCount { get; set; }
        public virtual string BankName { get; set; }
    }
}
