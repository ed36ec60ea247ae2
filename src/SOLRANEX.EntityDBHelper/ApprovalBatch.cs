/*
 * Tracks a batch for maker-checker approval: who made and checked it, its count, status, settle
 * flag, reject reason, an optional parent batch, AMS id and total net amount.
 */
using System;

namespace SOLRANEX.EntityDBHelper
{
    public class ApprovalBatch
    {
        public int ID { get; set; }
        public string BatchNo { get; set; }
        public DateTime CreateDate { get; set; }
        public DateTime? UpdateDate { get; set; }
        public int MakerId { get; set; }
        public int? CheckerId { get; set; }
        public int Count { get; set; }
        public int Status { get; set; }
        public bool? IsSettle { get; set; }
        public string RejectReason { get; set; }
        public int? ParentId { get; set; }
        public long? AMSId { get; set; }
        public decimal? TotalNetAmount { get; set; }
    }
}
