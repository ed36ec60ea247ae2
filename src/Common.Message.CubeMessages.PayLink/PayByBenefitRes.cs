/*
 * Response to a Benefit payment, returning the status, result, error, error text and exception
 * details, all as strings.
 */
using System;
using System.Runtime.Serialization;

namespace Common.Message.CubeMessages.PayLink
{
	[DataContract]
	public class PayByBenefitRes : PayLinkResponseBase
	{
		[DataMember]
		public string Status { get; set; }
		[DataMember]
		public string Result { get; set; }
		[DataMember]
		public string Error { get; set; }
		[DataMember]
		public string ErrorText { get; set; }
		[DataMember]
		public string Exception { get; set; }
	}
}
