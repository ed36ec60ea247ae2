/*
 * Request to check a card's point balance against a purchase, sending the card details plus the
 * transaction and tip amounts.
 */
using System.Runtime.Serialization;

namespace Common.Message.CubeMessages.PayLink
{
    [DataContract]
    public class CheckCardBalanceForPointReq : PayLinkRequestBase
    {
        [DataMember]
        public string PAN { get; set; }
        [DataMember]
        public string DateExpiration { get; set; }
        [DataMember]
        public string CardHolderName { get; set; }
        /// <summary>
        /// AmountTrxn and TipAmount are strings, not decimals, so this type does no numeric check
        /// on them.
        /// </summary>
        [DataMember]
        public string AmountTrxn { get; set; }
        [DataMember]
        public string TipAmount { get; set; }
    }
}
