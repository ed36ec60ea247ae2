/*
 * Response holding two identifiers for the generated OTP: a reference number and a request id.
 */
using System.Runtime.Serialization;

namespace Common.Message.CubeMessages.PayLink
{
    [DataContract]
    public class GenerateOTPForPointRes : PayLinkResponseBase
    {
        [DataMember]
        public string OTPReferenceNumber { get; set; }
        [DataMember]
        public string OTPRequestId { get; set; }
    }
}
