/*
 * Heads one uploaded refund file for a bank with its name, path, status, an optional user and a
 * stored row count; it has no reference to its detail rows.
 */
namespace SOLRANEX.EntityDBHelper
{
    using System;
    
    public class BulkRefundMaster
    {
        public long Id { get; set; }
        public string FileName { get; set; }
        public string FilePath { get; set; }
        public Nullable<int> Status { get; set; }
        public Nullable<System.DateTime> CreateDate { get; set; }
        public Nullable<System.DateTime> UpdateDate { get; set; }
        public Nullable<int> UserId { get; set; }
        public int BankId { get; set; }
        public int Count { get; set; }
    }
}
