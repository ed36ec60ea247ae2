/*
 * Request for a balance inquiry on a card, identified by PAN and expiry date, in a given currency.
 */
using System.Runtime.Serialization;

namespace Common.Message.CubeMessages.PayLink
{
	[DataContract]
    public class BalanceInqReq : PayLinkRequestBase
    {
        [DataMember]
        public string PAN { get; set; }
        [DataMember]
        public string DateExpiration { get; set; }
		/// <summary>
		/// CurrencyCode is a string here, not a numeric id.
		/// </summary>
		[DataMember]
		public string CurrencyCode { get; set; }
	}
}
