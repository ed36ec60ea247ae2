/*
 * One merchant's amount within a withdrawal history, tied to it by WithdrawalHistoryId.
 */
using System;

namespace SOLRANEX.EntityDBHelper
{
    public partial class WithdrawalHistoryDetail
    {
        public long ID { get; set; }
        public int MerchantRefId { get; set; }
        public decimal Amount { get; set; }
        public int WithdrawalHistoryId { get; set; }
    }
}
