/*
 * Request to pay by Benefit, sending an order id, amount, merchant reference, currency and extra
 * info, all as strings.
 */
using System.Runtime.Serialization;

namespace Common.Message.CubeMessages.PayLink
{
	[DataContract]
	public class PayByBenefitReq : PayLinkRequestBase
	{
		[DataMember]
		public string OrderId { get; set; }
		[DataMember]
		public string AmountTrxn { get; set; }
		[DataMember]
		public string MerchantReference { get; set; }
		[DataMember]
		public string Currency { get; set; }
		[DataMember]
		public string ExtraInfo { get; set; }
	}
}
