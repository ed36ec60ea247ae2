/*
 * Response to a card point-balance check: the point total and its money equivalent, whether points
 * may pay all or part, and how the amount and tips split between points and card.
 */
using System.Runtime.Serialization;

namespace Common.Message.CubeMessages.PayLink
{
    [DataContract]
    public class CheckCardBalanceForPointRes : PayLinkResponseBase
    {
        /// <summary>
        /// Totals come in pairs: a raw string and a separate Formatted string meant for display.
        /// </summary>
        [DataMember]
        public string TotalTouchPoints { get; set; }
        [DataMember]
        public string TotalTouchPointsFormatted { get; set; }
        [DataMember]
        public string EquivalentAmount { get; set; }
        [DataMember]
        public string EquivalentAmountFormatted { get; set; }
        [DataMember]
        public bool IsAllowPayByPoint { get; set; }
        [DataMember]
        public bool CanPayTotalAmountByPoint { get; set; }
        [DataMember]
        public int HostID { get; set; }
        /// <summary>
        /// The split amounts are decimals, unlike the string totals above them.
        /// </summary>
        [DataMember]
        public decimal TotalAmountFromPoint { get; set; }
        [DataMember]
        public decimal TotalAmountFromCard { get; set; }
        [DataMember]
        public decimal TotalTipsFormPoint { get; set; }
        [DataMember]
        public decimal TotalTipsFromCard { get; set; }
        [DataMember]
        public decimal TotalAmountWithTips { get; set; }
        [DataMember]
        public string TotalAmountWithTipsFormatted { get; set; }
    }
}
