/*
 * Session request that adds a customer id and a decimal amount to the PayLink request fields;
 * decimal keeps fractional amounts exact.
 */
#region Dependencies
using System.Runtime.Serialization;
#endregion Dependencies

namespace Common.Message.CubeMessages.PayLink
{
    [DataContract]
    public class GetSessionForCustomerReq : PayLinkRequestBase
    {
        [DataMember]
        public string CustomerId { get; set; }
        [DataMember]
        public decimal Amount { get; set; }
    }
}
