/*
 * Search result listing bulk refund master records and a total count; the row type extends
 * BulkRefundMaster with a TotalCount of its own.
 */
using Framework.Definitions.Transform;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Common.Message.MerchantMessages
{
    [DataContract]
    public class SearchBulkRefundMasterRes : TransformResponseBase
    {
        [DataMember]
        public List<BulkRefundMasterModel> BulkRefundMasters { get; set; }
        
        [DataMember]
        public int TotalCount { get; set; }
    }

    public class BulkRefundMasterModel : Common.DbPropertyLayer.BulkRefundMaster
    {
        [DataMember]
        public int TotalCount { get; set; }
    }
}
