/*
 * Request data contract that identifies a merchant by a nullable ref id, a nullable id or a full
 * Merchant entity; any of them may be left null.
 */
using System.Runtime.Serialization;
using Framework.Definitions;

namespace Common.Message.Framework.core
{
    [DataContract]
    public class FetchMerchantChannelReq:RequestBase
    {
        [DataMember]
        public int? MerchantRefId { get; set; }
        [DataMember]
        public long? MerchantId { get; set; }
        [DataMember]
        public Common.DbPropertyLayer.Merchant Merchant { get; set; }
    }
}
