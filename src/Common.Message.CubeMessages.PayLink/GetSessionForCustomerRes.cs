/*
 * Returns SessionId as a Guid, whereas GetAllCardsForCustomerReq sends its SessionId as a string.
 */
#region Dependencies
using System;
using System.Runtime.Serialization;
#endregion Dependencies

namespace Common.Message.CubeMessages.PayLink
{
    [DataContract]
    public class GetSessionForCustomerRes: PayLinkResponseBase
    {
        [DataMember]
        public Guid SessionId { get; set; }
    }
}
