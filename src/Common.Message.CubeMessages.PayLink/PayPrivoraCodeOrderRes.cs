/*
 * Response contract that returns the TransNumber of the payment as a string.
 */
namespace Common.Message.CubeMessages.PayLink
{
    using System.Runtime.Serialization;
    [DataContract]
    public class PayPrivoraCodeOrderRes : PayLinkResponseBase
    {
        [DataMember]
        public string TransNumber { get; set; }
    }
}
