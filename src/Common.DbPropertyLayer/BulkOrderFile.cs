/*
 * Tracks one order file for a merchant: name, paths, description, status text, and success, failed
 * and total order counts.
 */
using System;

namespace Common.DbPropertyLayer
{
    public class BulkOrderFile
    {
        public virtual int Id { get; set; }
        public virtual string FileName { get; set; }
        public virtual string FilePath { get; set; }
        /// <summary>
        /// CreateionTime is a non-nullable DateTime, so it reads DateTime.MinValue until it is set.
        /// </summary>
        public virtual DateTime CreateionTime { get; set; }
        public virtual int MerchantRefID { get; set; }
        public virtual string FileDescription { get; set; }
        public virtual string Status { get; set; }
        public virtual int SuccessOrderCount { get; set; }
        public virtual int FaildOrderCount { get; set; }
        /// <summary>
        /// The class does not relate this total to the success and failed counts. All three are set
        /// on their own.
        /// </summary>
        public virtual int TotalNumberOfOrders { get; set; }
        public virtual string ErrorFilePath { get; set; }
    }
}
