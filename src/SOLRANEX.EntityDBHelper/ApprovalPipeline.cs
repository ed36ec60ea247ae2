/*
 * Stores one request awaiting maker-checker approval for a bank: the serialized request and
 * serialized old data, its status, action and operation codes, reject reason and dates, and the
 * errors and bulk dispute details linked to it.
 */
using System;
using System.Collections.Generic;

namespace SOLRANEX.EntityDBHelper
{
    public partial class ApprovalPipeline
    {
        /// <summary>
        /// Starts the child pipelines, bulk dispute details and error collections empty, so each
        /// can be added to right after construction.
        /// </summary>
        public ApprovalPipeline()
        {
            ApprovalPipeline1 = new HashSet<ApprovalPipeline>();
            BulkDisputeDetails = new HashSet<BulkDisputeDetail>();
            ApprovalPipelineErrors = new HashSet<ApprovalPipelineError>();
        }

        public long Id { get; set; }
        public int MakerId { get; set; }
        public int? CheckerId { get; set; }
        public DateTime CreationDate { get; set; }
        public DateTime? CheckingDate { get; set; }
        public long BankId { get; set; }
        public int Status { get; set; }
        public int ActionType { get; set; }
        public int OperationType { get; set; }
        public string RejectReason { get; set; }
        public string SerializedRequest { get; set; }
        public string OldDataUpdateSerialized { get; set; }
        /// <summary>
        /// ParentId lets a row point at another pipeline row; the single ApprovalPipeline2 and the
        /// ApprovalPipeline1 collection are the two self-references.
        /// </summary>
        public long? ParentId { get; set; }
        public string MagicField { get; set; }

        public virtual Bank Bank { get; set; }
        public virtual UserProfile UserProfile { get; set; }
        public virtual UserProfile UserProfile1 { get; set; }
        public virtual ICollection<ApprovalPipeline> ApprovalPipeline1 { get; set; }
        public virtual ApprovalPipeline ApprovalPipeline2 { get; set; }
        public virtual ICollection<BulkDisputeDetail> BulkDisputeDetails { get; set; }
        public virtual ICollection<ApprovalPipelineError> ApprovalPipelineErrors { get; set; }
    }
}
