/*
 * Ties a bulk action to merchant, terminal and approval master records, each a nullable long, with
 * dates, status and an OnSpot flag.
 */
using System;

namespace Common.DbPropertyLayer
{
    public class BulkActions
    {
        public virtual int Id { get; set; }
        public virtual Nullable<long> BulkMerchantMasterId { get; set; }
        public virtual Nullable<long> BulkTerminalMasterId { get; set; }
        public virtual Nullable<long> BulkApprovalMasterId { get; set; }
        public virtual Nullable<DateTime> CreationDate { get; set; }
        public virtual Nullable<DateTime> UpdatedDate { get; set; }
        /// <summary>
        /// StatusId is a non-nullable int, so it reads 0 until set.
        /// </summary>
        public virtual int StatusId { get; set; }
        public virtual bool OnSpot { get; set; }
    }
}
