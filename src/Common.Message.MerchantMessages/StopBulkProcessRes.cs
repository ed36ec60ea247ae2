/*
 * Empty replies to the three stop-save requests; each returns only the base response fields.
 */
using Framework.Definitions.Transform;
using System.Runtime.Serialization;

namespace Common.Message.MerchantMessages
{
    [DataContract]
    public class StopSaveBulkRefundRes : TransformResponseBase
    {
    }

    [DataContract]
    public class StopSaveBulkR2PRes : TransformResponseBase
    {
    }

    [DataContract]
    public class StopSaveBulkMerchantRes : TransformResponseBase
    {
    }
}
