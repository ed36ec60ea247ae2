/*
 * Search result for bulk refund details: the master record, its matching detail rows, a total
 * count, and an expected execution time carried as a string.
 */
using Common.DbPropertyLayer;
using Framework.Definitions.Transform;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Common.Message.MerchantMessages
{
    [DataContract]
    public class SearchBulkRefundDetailsRes : TransformResponseBase
    {
        [DataMember]
        public BulkRefundMaster BulkRefundMaster { get; set; }

        [DataMember]
        public List<BulkRefundDetails> BulkRefundDetails { get; set; }

        [DataMember]
        public int TotalCount { get; set; }
        [DataMember]
        public string ExepectedExecutionTime { get; set; }
    }
}
