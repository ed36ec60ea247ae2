/*
 * Search result for bulk R2P details: the master record, the matching rows as
 * BulkR2PDetailsSearch, a total count, and an expected execution time sent as a string rather than
 * a DateTime.
 */
using Common.DbPropertyLayer;
using Framework.Definitions.Transform;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Common.Message.MerchantMessages
{
    [DataContract]
    public class SearchBulkR2PDetailsRes : TransformResponseBase
    {
        [DataMember]
        public BulkR2PMaster BulkR2PMaster { get; set; }

        [DataMember]
        public List<BulkR2PDetailsSearch> BulkR2PDetails { get; set; }

        [DataMember]
        public int TotalCount { get; set; }

        [DataMember]
        public string ExepectedExecutionTime { get; set; }
    }
}
