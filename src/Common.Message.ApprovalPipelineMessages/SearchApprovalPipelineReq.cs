/*
 * Paged search request for approval pipeline entries. Its criteria span bank, maker and checker
 * ids, merchant, module, a creation date range, status, a MagicField string, operation and action
 * types, an aggregator flag and a bulk batch id.
 */
using Framework.Definitions.Transform;
using System;
using System.Runtime.Serialization;

namespace Common.Message.ApprovalPipelineMessages
{
    [DataContract]
    public class SearchApprovalPipelineReq : SearchRequestBase
    {
        [DataMember]
        public long BankId { get; set; }
        [DataMember]
        public long PipelineId { get; set; }        
        [DataMember]
        public long MakerUserId { get; set; }
        [DataMember]
        public long CheckerUserId { get; set; }
        [DataMember]
        public int MerchantRefId { get; set; }
        [DataMember]
        public int ModuleId { get; set; }
        [DataMember]
        public DateTime? CreationDateFrom { get; set; }
        [DataMember]
        public DateTime? CreationDateTo { get; set; }
        [DataMember]
        public int? StatusId { get; set; }
        [DataMember]
        public string MagicField { get; set; }
        /// <summary>
        /// The single nullable OperationType and ActionType sit beside the string OperationTypeList
        /// and ActionTypeList; the type itself neither combines nor checks them, so both forms can
        /// be sent at once.
        /// </summary>
        [DataMember]
        public int? OperationType { get; set; }
        [DataMember]
        public int? ActionType { get; set; }
        [DataMember]
        public bool IsAggregatorRequest { get; set; }
        [DataMember]
        public string OperationTypeList { get; set; }
        [DataMember]
        public string ActionTypeList { get; set; }
        /// <summary>
        /// BulkBatchID is a nullable long, so null stays distinct from a batch id of zero.
        /// </summary>
        [DataMember]
        public long? BulkBatchID { get; set; }
    }
}
