/*
 * Search result for bulk merchant details: the master record, the matching detail rows, and an
 * overall TotalCount.
 */
using Common.DbPropertyLayer;
using Framework.Definitions.Transform;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Common.Message.MerchantMessages
{
    [DataContract]
    public class SearchBulkMerchantDetailsRes : TransformResponseBase
    {
        [DataMember]
        public BulkMerchantMaster BulkMerchantMaster { get; set; }

        [DataMember]
        public List<BulkMerchantDetailsModel> BulkMerchantDetails { get; set; }

        [DataMember]
        public int TotalCount { get; set; }
    }
    /// <summary>
    /// Adds a TotalCount and a nullable ApprovalStatusId to each detail row without changing the
    /// stored BulkMerchantDetails entity type.
    /// </summary>
    public class BulkMerchantDetailsModel : Common.DbPropertyLayer.BulkMerchantDetails
    {
        [DataMember]
        public int TotalCount { get; set; }
        [DataMember]
        public int? ApprovalStatusId { get; set; }
    }
}
