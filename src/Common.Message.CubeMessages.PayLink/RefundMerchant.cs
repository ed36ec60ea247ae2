/*
 * One refund share: a merchant and a terminal by long id, a decimal amount, and an optional
 * delivery amount and logistic fees.
 */
using System.Runtime.Serialization;
using Common.Constants;

namespace Common.Message.CubeMessages.PayLink
{
    [DataContract]
    public class RefundMerchant
    {
        [DataMember]
        public long MerchantId { get; set; }
        [DataMember]
        public long TerminalId { get; set; }
        [DataMember]
        public decimal Amount { get; set; }
        /// <summary>
        /// Both are nullable, so an omitted value is null, which is distinct from 0.
        /// </summary>
        [DataMember]
        public decimal? DeliveryAmount { get; set; }
        [DataMember]
        public decimal? LogisticFees { get; set; }
    }
}
