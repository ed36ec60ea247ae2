/*
 * Request to start a Samsung Pay payment, giving the amount, currency, order id, return URL and
 * host ids.
 */
using System.Runtime.Serialization;

namespace Common.Message.CubeMessages.PayLink
{
    [DataContract]
    public class InitiateSamsungPayReq : PayLinkRequestBase
    {
        /// <summary>
        /// AmountTrxn is a long, so the amount is a whole number rather than a decimal.
        /// </summary>
        [DataMember]
        public long AmountTrxn { get; set; } //Amount
        [DataMember]
        public string CurrencyCodeTrxn { get; set; } //Currency
        [DataMember]
        public string OrderID { get; set; } //OrderID
        [DataMember]
        public string ReturnURL { get; set; } //ReturnURL
        [DataMember]
        public int _3dHostId { get; set; }
        /// <summary>
        /// WalletHostId is nullable and may be left unset, while _3dHostId always has a value,
        /// which is zero when not assigned.
        /// </summary>
        [DataMember]
        public int? WalletHostId { get; set; }
    }
}
