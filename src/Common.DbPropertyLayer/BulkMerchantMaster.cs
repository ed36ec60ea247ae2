/*
 * Header of a bulk merchant upload: file name and path, status, uploading user, bank, merchant
 * count and timestamps.
 */
using System;

namespace Common.DbPropertyLayer
{
    public class BulkMerchantMaster
    {
        public virtual long Id { get; set; }
        public virtual string FileName { get; set; }

        public virtual string FilePath { get; set; }

        public virtual int? Status { get; set; }

        public virtual DateTime? CreateDate { get; set; }

        public virtual DateTime? UpdateDate { get; set; }
        public virtual int UserId { get; set; }
        public virtual long BankId { get; set; }
        /// <summary>
        /// MerchantCount is stored as set and is not counted from detail rows here.
        /// </summary>
        public virtual int MerchantCount { get; set; }
    }
}
