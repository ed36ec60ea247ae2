/*
 * Search request and reply for bulk dispute master records, filtered by bank, id and a nullable
 * status. The reply holds the matching models and a total count.
 */
using Common.DbPropertyLayer;
using Framework.Definitions.Transform;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Common.Message.TransactionMessages
{
    [DataContract]
    public class SearchBulkDisputeMasterRes : TransformResponseBase
    {
        [DataMember]
        public List<BulkDisputeMasterModel> BulkDisputeMasters { get; set; }

        [DataMember]
        public int TotalCount { get; set; }
    }

    /// <summary>
    /// Adds a per-row TotalCount and the bank name to SearchBulkDisputeMaster.
    /// </summary>
    public class BulkDisputeMasterModel : SearchBulkDisputeMaster
    {
        [DataMember]
        public int TotalCount { get; set; }
        [DataMember]
        public string BankName { get; set; }
    }

    [DataContract]
    public class SearchBulkDisputeMasterReq: SearchRequestBase
    {
        [DataMember]
        public long BankId { get; set; }

        [DataMember]
        public long Id { get; set; }
        [DataMember]
        public int? Status { get; set; }
    }
}
