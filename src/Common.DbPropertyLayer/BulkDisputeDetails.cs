/*
 * Represents one row of a bulk dispute upload. The row holds a BulkDisputeMasterId key, its
 * position in the upload (RowNum), a status, and separate validation and insertion messages, with
 * LastUpdateDate and ApprovalId left null until set.
 */
using System;

namespace Common.DbPropertyLayer
{
    public class BulkDisputeDetails
    {
        public virtual long Id { get; set; }
        public virtual long BulkDisputeMasterId { get; set; }
        public virtual string MerchantId { get; set; }
        public virtual int MerchantRefId { get; set; }
        /// <summary>
        /// Amount is held as text, so a value that is not a number can still be stored here;
        /// nothing in this class parses or checks it.
        /// </summary>
        public virtual string Amount { get; set; }
        public virtual bool IsCredit { get; set; }
        public virtual String Type { get; set; }
        public virtual String Reason { get; set; }
        public virtual DateTime CreateDate { get; set; }
        public virtual DateTime? LastUpdateDate { get; set; }
        public virtual int Status { get; set; }
        public virtual long? ApprovalId { get; set; }
        public virtual string ValidationMessage { get; set; }
        public virtual string InsertionMessage { get; set; }
        public virtual int RowNum { get; set; }
    }
}
