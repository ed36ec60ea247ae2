/*
 * Details of one refund: the reason text, an integer source code, an optional creator user id and
 * the original transaction id.
 */
using System;

namespace SOLRANEX.EntityDBHelper
{
    public partial class RefundTransactionDetail
    {
        public long Id { get; set; }
        public string RefundReason { get; set; }
        public int RefundSource { get; set; }
        public Nullable<int> RefundUserCreatorId { get; set; }
        public long OriginalTxnId { get; set; }
    }
}
