/*
 * Request for a single local invoice, looked up by invoice id and biller id.
 */
using System.Runtime.Serialization;

namespace Common.Message.CubeMessages.PayLink
{
	[DataContract]
	public class GetLocalInvoiceReq : PayLinkRequestBase
	{
		[DataMember]
		public long InvoiceId { get; set; }
		[DataMember]
		public long BillerId { get; set; }
	}
}
