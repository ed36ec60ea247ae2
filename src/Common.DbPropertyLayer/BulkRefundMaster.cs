/*
 * Header record for a bulk refund file: file name and path, nullable status and dates, and user
 * and bank IDs.
 */
using System;

namespace Common.DbPropertyLayer
{
    public class BulkRefundMaster
    {
        public virtual long Id { get; set; }
        public virtual string FileName { get; set; }
        public virtual string FilePath { get; set; }
        public virtual Nullable<int> Status { get; set; }
        public virtual Nullable<DateTime> CreateDate { get; set; }
        public virtual Nullable<DateTime> UpdateDate { get; set; }
        public virtual int UserId { get; set; }
        public virtual long BankId { get; set; }
        /// <summary>
        /// Count is a plain int and reads 0 until it is set.
        /// </summary>
        public virtual int Count { get; set; }
    }
}
