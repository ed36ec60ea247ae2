/*
 * Request contract for composing a 3-D Secure transaction. It carries the return URL, the amount
 * and currency code, the card number, expiry and security code, the merchant reference and the
 * order id.
 */
using System.Runtime.Serialization;

namespace Common.Message.CubeMessages.PayLink
{
    [DataContract]
    public class Compose3DSTransactionReq : PayLinkRequestBase
	{
        [DataMember]
        public string ReturnURL { get; set; }
        [DataMember]
        public int AmountTrxn { get; set; }
        [DataMember]
        public string PAN { get; set; }
        [DataMember]
        public string DateExpiration { get; set; }
        [DataMember]
        public string CVV2 { get; set; }
        [DataMember]
        public int CurrencyCodeTrxn { get; set; }
        [DataMember]
        public string MerchantReference { get; set; }
        /// <summary>
        /// OrderId is a string here, unlike the numeric order ids used by the cancel and search
        /// requests.
        /// </summary>
        [DataMember]
        public string OrderId { get; set; }
    }
}
