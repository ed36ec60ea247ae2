/*
 * Holds one uploaded dispute row: the merchant, the amount as a string, a credit or debit
 * direction, a reason, a status, validation and insertion messages, and the linked approval
 * pipeline entry.
 */
namespace SOLRANEX.EntityDBHelper
{
    using System;
    
    public class BulkDisputeDetail
    {
        public int Id { get; set; }
        public int BulkDisputeMasterId { get; set; }
        public string MerchantId { get; set; }
        public int MerchantRefId { get; set; }
        public string Amount { get; set; }
        /// <summary>
        /// Nullable, so a row may carry no direction at all, which differs from false.
        /// </summary>
        public Nullable<bool> IsCredit { get; set; }
        public string Reason { get; set; }
        public System.DateTime CreateDate { get; set; }
        public Nullable<System.DateTime> LastUpdateDate { get; set; }
        public int Status { get; set; }
        public Nullable<long> ApprovalId { get; set; }
        public int RowNum { get; set; }
        public string ValidationMessage { get; set; }
        public string InsertionMessage { get; set; }
    
        public virtual ApprovalPipeline ApprovalPipeline { get; set; }
        public virtual Merchant Merchant { get; set; }
    }
}
