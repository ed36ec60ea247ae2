/*
 * Empty reply to SaveBulkR2PReq; only the base response fields are returned.
 */
using Framework.Definitions.Transform;
using System.Runtime.Serialization;

namespace Common.Message.MerchantMessages
{
    [DataContract]
    public class SaveBulkR2PRes : TransformResponseBase
    {
    }
}
