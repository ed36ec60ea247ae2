/*
 * One stop request per bulk kind (refund, R2P and merchant), each carrying only the Id of the bulk
 * master record whose save is to be stopped.
 */
using Framework.Definitions.Transform;
using System.Runtime.Serialization;

namespace Common.Message.MerchantMessages
{
    [DataContract]
    public class StopSaveBulkRefundReq : TransformRequestBase
    {
        [DataMember]
        public long BulkRefundMasterId { get; set; }
    }

    [DataContract]
    public class StopSaveBulkR2PReq : TransformRequestBase
    {
        [DataMember]
        public long BulkR2PMasterId { get; set; }
    }

    [DataContract]
    public class StopSaveBulkMerchantReq : TransformRequestBase
    {
        [DataMember]
        public long BulkMerchantMasterId { get; set; }
    }
}
