/*
 * Card list request that adds a session id, a customer id and a decimal amount to the PayLink
 * request fields.
 */
#region Dependencies
using System.Runtime.Serialization;
#endregion Dependencies

namespace Common.Message.CubeMessages.PayLink
{
    [DataContract]
    public class GetAllCardsForCustomerReq : PayLinkRequestBase
    {
        [DataMember]
        public string SessionId { get; set; }
        [DataMember]
        public string CustomerId { get; set; }
        [DataMember]
        public decimal Amount { get; set; }
    }
}
