/*
 * Holds one row of a bulk refund upload: the system reference and external transaction id it
 * targets, the amount as a string, a reason, a status, a message and its row number.
 */
namespace SOLRANEX.EntityDBHelper
{
    using System;
    
    public class BulkRefundDetail
    {
        public long Id { get; set; }
        public int BulkRefundMasterId { get; set; }
        public string SystemReference { get; set; }
        public string TransactionAmount { get; set; }
        public string RefundReason { get; set; }
        public Nullable<int> Status { get; set; }
        public string Message { get; set; }
        public Nullable<System.DateTime> CreateDate { get; set; }
        public Nullable<System.DateTime> UpdateDate { get; set; }
        public int RowNum { get; set; }
        public string ExternalTxnId { get; set; }
    }
}
