/*
 * Tracks one uploaded order file for a merchant: its path, description, status string, success,
 * failed and total order counts, and a separate path for an error file.
 */
namespace SOLRANEX.EntityDBHelper
{
    using System;
    
    public class BulkOrderFile
    {
        public int Id { get; set; }
        public string FileName { get; set; }
        public string FilePath { get; set; }
        public Nullable<System.DateTime> CreateionTime { get; set; }
        public Nullable<int> MerchantRefID { get; set; }
        public string FileDescription { get; set; }
        public string Status { get; set; }
        /// <summary>
        /// The three counts are independent nullable values; nothing checks that success plus
        /// failed equals the total.
        /// </summary>
        public Nullable<int> SuccessOrderCount { get; set; }
        public Nullable<int> FaildOrderCount { get; set; }
        public Nullable<int> TotalNumberOfOrders { get; set; }
        public string ErrorFilePath { get; set; }
    
        public virtual Merchant Merchant { get; set; }
    }
}
