/*
 * Adds RowNum and TotalCount to WithdrawalHistory for paged lists.
 */
namespace Common.DbPropertyLayer
{
    public class WithdrawalHistorySearch : WithdrawalHistory
    {
        public virtual int RowNum { get; set; }
        public virtual int TotalCount { get; set; }
    }
}
