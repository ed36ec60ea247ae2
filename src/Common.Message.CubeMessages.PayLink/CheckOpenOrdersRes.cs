/*
 * Response contract describing one open order: its id, merchant reference, payer name, amount,
 * currency code and creation time. The amount is a long and the creation time is a string, so
 * callers format or parse it themselves.
 */
using System.Runtime.Serialization;

namespace Common.Message.CubeMessages.PayLink
{
    [DataContract]
    public class CheckOpenOrdersRes : PayLinkResponseBase
    {
        [DataMember]
        public long OrderId { get; set; }
        [DataMember]
        public string MerchantReference { get; set; }
        [DataMember]
        public string PayerName { get; set; }
        [DataMember]
        public long AmountTrxn { get; set; }
        [DataMember]
        public int Currency { get; set; }
        [DataMember]
        public string CreationDateTime { get; set; }
    }
}
