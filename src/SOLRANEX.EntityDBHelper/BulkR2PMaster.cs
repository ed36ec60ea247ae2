/*
 * Heads one uploaded R2P file for a merchant with its file name and path, status, an optional user
 * and a stored R2P count; it has no reference to its detail rows.
 */
namespace SOLRANEX.EntityDBHelper
{
    using System;
    
    public class BulkR2PMaster
    {
        public long Id { get; set; }
        public string FileName { get; set; }
        public string FilePath { get; set; }
        public Nullable<int> Status { get; set; }
        public Nullable<System.DateTime> CreateDate { get; set; }
        public Nullable<System.DateTime> UpdateDate { get; set; }
        public Nullable<int> UserId { get; set; }
        public int MerchantRefId { get; set; }
        public int R2PCount { get; set; }
    }
}
