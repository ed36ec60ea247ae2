/*
 * Adds row number, total count, and merchant ID and name to WithdrawalHistoryDetails for paged
 * search results.
 */
namespace Common.DbPropertyLayer
{
    public class WithdrawalHistoryDetailsSearch : WithdrawalHistoryDetails
    {
        public virtual int RowNum { get; set; }
        public virtual int TotalCount { get; set; }
        public virtual string MerchantID { get; set; }
        public virtual string MerchantName { get; set; }
    }
}
