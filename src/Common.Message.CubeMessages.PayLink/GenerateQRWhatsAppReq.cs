/*
 * Request to generate a QR code for a WhatsApp mobile number, with an amount, a numeric currency
 * id and a merchant reference.
 */
using System.Runtime.Serialization;
using Framework.Definitions;

namespace Common.Message.CubeMessages.PayLink
{
    [DataContract]
    public class GenerateQRWhatsAppReq : PayLinkRequestBase
    {
        [DataMember]
        public int CurrencyId { get; set; }
        [DataMember]
        public decimal Amount { get; set; }
        [DataMember]
        public string MobileNumber { get; set; }
        [DataMember]
        public string MerchantReference { get; set; }
    }
}
