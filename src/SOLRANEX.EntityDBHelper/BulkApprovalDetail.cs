/*
 * Records the outcome of one row in an approval batch: an insertion message, a numeric status,
 * create and update times, and the approval id it refers to.
 */
namespace SOLRANEX.EntityDBHelper
{
    using System;
    
    public class BulkApprovalDetail
    {
        public long Id { get; set; }
        public Nullable<long> BulkApprovalMasterId { get; set; }
        public string InsertionMessage { get; set; }
        public Nullable<int> RecordStatus { get; set; }
        public Nullable<System.DateTime> CreateDate { get; set; }
        public Nullable<System.DateTime> UpdateDate { get; set; }
        public Nullable<long> ApprovalId { get; set; }
    }
}
