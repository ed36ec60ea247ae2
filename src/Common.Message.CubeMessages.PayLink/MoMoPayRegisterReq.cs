/*
 * Registration request for MoMoPay, sending a mobile number, FBToken, callback URL, and the
 * merchant and terminal ids.
 */
using System.Runtime.Serialization;

namespace Common.Message.CubeMessages.PayLink
{
    [DataContract]
    public class MoMoPayRegisterReq : PayLinkRequestBase
    {
        [DataMember]
        public string MobileNumber { get; set; }
        [DataMember]
        public string FBToken { get; set; }
        [DataMember]
        public string CallBackURL { get; set; }
        [DataMember]
        public string MerchantId { get; set; }
		[DataMember]
		public string TerminalId { get; set; }
	}
}
