/*
 * Response to a balance inquiry, adding the balance as a decimal Amount.
 */
using System.Runtime.Serialization;

namespace Common.Message.CubeMessages.PayLink
{
	[DataContract]
	public class BalanceInqRes : PayLinkResponseBase
	{
		[DataMember]
		public decimal Amount { get; set; }
	}
}
