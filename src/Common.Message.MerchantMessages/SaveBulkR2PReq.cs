/*
 * Request that names the bulk R2P master record to save by its BulkR2PMasterId.
 */
using Framework.Definitions.Transform;
using System.Runtime.Serialization;

namespace Common.Message.MerchantMessages
{
    [DataContract]
    public class SaveBulkR2PReq : TransformRequestBase
    {
        [DataMember]
        public long BulkR2PMasterId { get; set; }

    }
}
