/*
 * Order lookup request that carries the POID string, a visitor domain and an optional payment
 * method int, which stays null when omitted.
 */
#region Dependencies
using System.Runtime.Serialization;
#endregion Dependencies

namespace Common.Message.CubeMessages.PayLink
{
    [DataContract]
    public class OrderDetailsByOrderIdInqReq: PayLinkRequestBase
    {
        [DataMember]
        public string POID { get; set; }
        [DataMember]
        public string VisitorDomain { get; set; }
        [DataMember]
        public int? PaymentMethodFromLightBox { get; set; }
      
    }
}
