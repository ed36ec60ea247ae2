/*
 * Transfer request that names a master transaction and a child merchant by long id and carries a
 * callback URL string.
 */
#region Dependencies
using Framework.Definitions.Cube;
using System.Runtime.Serialization;
#endregion Dependencies

namespace Common.Message.CubeMessages.PayLink
{
    [DataContract]
    public class MomoPayTransferAfterDeliveryServiceReq: PayLinkRequestBase
    {
        [DataMember]
        public long MasterTransactionId { get; set; }
        [DataMember]
        public string CallBackRequestURL { get; set; }
        [DataMember]
        public long ChildMerchantId { get; set; }
    }
}
