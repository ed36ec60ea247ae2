/*
 * Status push request that names one order by its long id, on PayLinkRequestBase.
 */
#region Dependencies
using System.Runtime.Serialization;
#endregion Dependencies

namespace Common.Message.CubeMessages.PayLink
{
    [DataContract]
    public class PushOrderStatusReq: PayLinkRequestBase
    {
        [DataMember]
        public long OrderId { get; set; }
    }
    
}
