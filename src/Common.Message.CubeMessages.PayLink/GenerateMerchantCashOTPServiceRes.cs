/*
 * Response carrying the generated OTP code as a string.
 */
using System.Runtime.Serialization;

namespace Common.Message.CubeMessages.PayLink
{
	[DataContract]
    public class GenerateMerchantCashOTPServiceRes : PayLinkResponseBase
    {
		[DataMember]
		public string OtpCode { get; set; }
    }
}
