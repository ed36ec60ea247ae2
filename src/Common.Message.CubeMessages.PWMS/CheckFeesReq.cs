/*
 * A fee-check request that carries a mobile number, a PIN and a whole-number amount. CheckFeesRes
 * holds the figures returned for it.
 */
using Framework.Definitions.Cube;
using System.Runtime.Serialization;

namespace Common.Message.CubeMessages.PWMS
{
    [DataContract]
    public class CheckFeesReq : PWMSRequestBase
    {
        [DataMember]
        public string MobileNumber { get; set; }
        [DataMember]
        public string PIN { get; set; }
        [DataMember]
        public int Amount { get; set; }
    }
}
