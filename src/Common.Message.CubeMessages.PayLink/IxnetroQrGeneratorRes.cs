/*
 * QR generation reply. It carries the merchant's name, id and logo, a URL, the terminal id, USSD
 * and MomoAccountNumber strings, and two flags for the allowed payment kinds.
 */
#region Dependencies
using System.Runtime.Serialization;
#endregion Dependencies

namespace Common.Message.CubeMessages.PayLink
{
    [DataContract]
    public class IxnetroQrGeneratorRes: PayLinkResponseBase
    {
        [DataMember]
        public string MerchantName { get; set; }
        [DataMember]
        public string MerchantId { get; set; }
        [DataMember]
        public string MerchantLogo { get; set; }
        [DataMember]
        public string Url { get; set; }
        [DataMember]
        public string TerminalID { get; set; }
        [DataMember]
        public string USSD { get; set; }
        [DataMember]
        public string MomoAccountNumber { get; set; }
        /// <summary>
        /// Both flags are bool, so a reply that omits them reads as false for each.
        /// </summary>
        [DataMember]
        public bool IsAllowCard { get; set; }
        [DataMember]
        public bool IsAllowMoMo { get; set; }
    }
}
