/*
 * One merchant's amount within a withdrawal, given by MerchantRefId and Amount and tied to its
 * WithdrawalHistory through WithdrawalHistoryId.
 */
namespace Common.DbPropertyLayer
{
    public class WithdrawalHistoryDetails
    {
        public virtual long ID { get; set; }
        public virtual int MerchantRefId { get; set; }
        public virtual decimal Amount { get; set; }
        public virtual int WithdrawalHistoryId { get; set; }
    }
}
