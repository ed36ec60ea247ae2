/*
 * Request contract for the mobile pay OTP step. It names the order by POID and carries the mobile
 * number, merchant name, an int currency code and a decimal amount.
 */
using Framework.Definitions.DataContract;
using Common.Message.LoginManagement;
using Framework.Definitions.ExceptionHandling;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;

namespace Common.Message.CubeMessages.PayLink
{
    [DataContract]
    public class SendMobilePayOTPReq : PayLinkRequestBase
    {
        [DataMember]
        public string POID { get; set; }
        [DataMember]
        public string MobileNumber { get; set; }
        [DataMember]
        public string MerchantName { get; set; }
        [DataMember]
        public int Currency { get; set; }
        [DataMember]
        public decimal Amount { get; set; }
    }
}
