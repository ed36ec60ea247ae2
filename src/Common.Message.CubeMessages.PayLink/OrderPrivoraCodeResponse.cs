/*
 * Response contract, declared as OrderPrivoraCodeRespons, that returns the ordered PrivoraCode
 * string.
 */
namespace Common.Message.CubeMessages.PayLink
{
    using System.Runtime.Serialization;
    [DataContract]
    public class OrderPrivoraCodeRespons : PayLinkResponseBase
    {
        [DataMember]
        public string PrivoraCode { get; set; }
    }
}
