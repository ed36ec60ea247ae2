/*
 * A request that confirms a transfer with a verification code and carries whole-number amount, fee
 * and converted figures. CheckFeesRes returns those same figures as strings, so they need parsing
 * before they fit these int fields.
 */
using Framework.Definitions.Cube;
using System.Runtime.Serialization;

namespace Common.Message.CubeMessages.PWMS
{
    [DataContract]
    public class ConfirmOTPTransferReq : PWMSRequestBase
    {
        [DataMember]
        public string MobileNumber { get; set; }
        [DataMember]
        public int Amount { get; set; }
        [DataMember]
        public string OrderId { get; set; }
        [DataMember]
        public int TxnId { get; set; }
        [DataMember]
        public string VerificationCode { get; set; }

        [DataMember]
        public int FeesAmount { get; set; }
        [DataMember]
        public int ExchangeFeesAmount { get; set; }
        [DataMember]
        public int ConvertedAmount { get; set; }
    }
}
