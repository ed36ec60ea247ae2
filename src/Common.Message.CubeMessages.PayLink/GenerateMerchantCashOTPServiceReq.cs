/*
 * Request to generate a merchant cash OTP of a given OtpType for a decimal Amount.
 */
using System.Runtime.Serialization;

namespace Common.Message.CubeMessages.PayLink
{
	[DataContract]
    public class GenerateMerchantCashOTPServiceReq : PayLinkRequestBase
    {
		[DataMember]
		public OtpType OtpType { get; set; }
		[DataMember]
		public decimal Amount { get; set; }
    }
}
