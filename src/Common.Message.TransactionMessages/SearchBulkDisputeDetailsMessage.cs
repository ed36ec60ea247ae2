/*
 * Search request and reply for the detail rows of one bulk dispute. The request filters by bank,
 * master id and merchant; status and approval status are nullable, so they can be left out. The
 * reply returns the master record, the detail rows and a total count.
 */
using Common.DbPropertyLayer;
using Framework.Definitions.Transform;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Common.Message.TransactionMessages
{
    [DataContract]
    public class SearchBulkDisputeDetailsReq: SearchRequestBase
    {
        [DataMember]
        public long BankId { get; set; }
        [DataMember]
        public long BulkDisputeMasterId { get; set; }
        [DataMember]
        public int MerchantRefId { get; set; }
        [DataMember]
        public int? Status { get; set; }
        [DataMember]
        public int? ApprovedStatus { get; set; }
    }

    [DataContract]
    public class SearchBulkDisputeDetailsRes : TransformResponseBase
    {
        [DataMember]
        public BulkDisputeMaster BulkDisputeMaster { get; set; }
        [DataMember]
        public List<BulkDisputeDetailsModel> BulkDisputeDetails { get; set; }
        [DataMember]
        public int TotalCount { get; set; }

    }

    /// <summary>
    /// Extends SearchBulkDisputeDetails with a per-row TotalCount, an approval status id and the
    /// merchant's name.
    /// </summary>
    public class BulkDisputeDetailsModel : SearchBulkDisputeDetails
    {
        [DataMember]
        public int TotalCount { get; set; }
        [DataMember]
        public int?  ApprovalStatusId { get; set; }
        [DataMember]
        public string MerchantName { get; set; }
    }
}
