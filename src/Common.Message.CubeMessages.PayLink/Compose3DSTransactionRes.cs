/*
 * Response contract holding the fields produced when a 3-D Secure transaction is composed: the
 * payment server URL, access code, card and amount fields, command, merchant data, return URL,
 * version, and a secure hash with its type. GatewayType states which ThreeDSGatewayType the values
 * belong to.
 */
using Common.Constants;
using System.Runtime.Serialization;

namespace Common.Message.CubeMessages.PayLink
{
    [DataContract]
    public class Compose3DSTransactionRes : PayLinkResponseBase
    {
        [DataMember]
        public string PaymentServerURL { get; set; }
        [DataMember]
        public string AccessCode { get; set; }
        /// <summary>
        /// Amount is an int and Currency is a string here, while the request sends the currency as
        /// an int code.
        /// </summary>
        [DataMember]
        public int Amount { get; set; }
        [DataMember]
        public string CardType { get; set; }
        [DataMember]
        public string CardExp { get; set; }
        [DataMember]
        public string CardNum { get; set; }
        [DataMember]
        public string CardSecurityCode { get; set; }
        [DataMember]
        public string Command { get; set; }
        [DataMember]
        public string Currency { get; set; }
        [DataMember]
        public string Gateway { get; set; }
        [DataMember]
        public string MerchTxnRef { get; set; }
        [DataMember]
        public string MerchantAccount { get; set; }
        [DataMember]
        public string OrderInfo { get; set; }
        [DataMember]
        public string ReturnURL { get; set; }
        [DataMember]
        public string Version { get; set; }
        [DataMember]
        public string SecureHash { get; set; }
        [DataMember]
        public string SecureHashType { get; set; }
        [DataMember]
        public string MerchantName { get; set; }
        [DataMember]
        public ThreeDSGatewayType GatewayType { get; set; }
    }
}
