/*
 * Transaction status result that extends PayLinkResponseBase. It carries a paid flag and the
 * external, network, merchant and system references, with payer, channel, date and amount details.
 */
#region Dependencies
using System;
using System.Runtime.Serialization;
#endregion Dependencies

namespace Common.Message.CubeMessages.PayLink
{
    [DataContract]
    public class CheckBenefitTxnStatusRes : PayLinkResponseBase
    {
        [DataMember]
        public bool IsPaid { get; set; }
        [DataMember]
        public string ExternalTxnId { get; set; }
        [DataMember]
        public string PaidThrough { get; set; }
        [DataMember]
        public string NetworkReference { get; set; }
        [DataMember]
        public string MerchantReference { get; set; }
        [DataMember]
        public string PayerName { get; set; }
        /// <summary>
        /// Date is nullable, so an absent date stays null rather than becoming DateTime.MinValue;
        /// TxnDate carries a second date as a string.
        /// </summary>
        [DataMember]
        public DateTime? Date { get; set; }
        /// <summary>
        /// SystemReference is a long and reads 0 when unset, while SystemTxnId is a separate string
        /// id.
        /// </summary>
        [DataMember]
        public long SystemReference { get; set; }
        [DataMember]
        public string TxnDate { get; set; }
        [DataMember]
        public int AmountTrxn { get; set; }
        [DataMember]
        public string SystemTxnId { get; set; }
    }
}
