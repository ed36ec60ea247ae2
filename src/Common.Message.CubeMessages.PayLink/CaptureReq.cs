/*
 * Request contract for capturing a card payment, carrying the system reference, card number,
 * expiry, security code, amount and holder details, plus contact data and notification flags.
 */
using System.Runtime.Serialization;

namespace Common.Message.CubeMessages.PayLink
{
    [DataContract]
    public class CaptureReq : PayLinkRequestBase
    {
        [DataMember]
        public long SystemReference { get; set; }
        [DataMember]
        public string PAN { get; set; }
        [DataMember]
        public string DateExpiration { get; set; }
        /// <summary>
        /// Data member names default to property names, so the lower-case cvv2 and email spellings
        /// are the names that appear on the wire.
        /// </summary>
        [DataMember]
        public string cvv2 { get; set; }
        [DataMember]
        public int AmountTrxn { get; set; }
        [DataMember]
        public string CardHolderName { get; set; }
        [DataMember]
        public string email { get; set; }
        [DataMember]
        public bool NotifyOrderPayment { get; set; }

        [DataMember]
        public string MerchantReference { get; set; }
        [DataMember]
        public bool IsNotify { get; set; }
        [DataMember]
        public string MobileNo { get; set; }
        [DataMember]
        public string NetworkReference { get; set; }
    }
}
