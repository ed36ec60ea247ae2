/*
 * Response carrying the ThreeDSUrl returned when a Samsung Pay payment starts.
 */
using System.Runtime.Serialization;

namespace Common.Message.CubeMessages.PayLink
{
    [DataContract]
    public class InitiateSamsungPayRes : PayLinkResponseBase
    {
        [DataMember]
        public string ThreeDSUrl { get; set; }
    }
}
