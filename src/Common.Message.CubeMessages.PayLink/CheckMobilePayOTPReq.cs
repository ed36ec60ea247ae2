/*
 * Request contract for checking a mobile payment one-time password, carrying the POID, the mobile
 * number, the entered code and the related notification id.
 */
using System.Runtime.Serialization;

namespace Common.Message.CubeMessages.PayLink
{
    [DataContract]
    public class CheckMobilePayOTPReq : PayLinkRequestBase
    {
        [DataMember]
        public string POID { get; set; }
        [DataMember]
        public string MobileNumber { get; set; }
        [DataMember]
        public string OTP { get; set; }
        [DataMember]
        public long NotificationId { get; set; }

    }
}
