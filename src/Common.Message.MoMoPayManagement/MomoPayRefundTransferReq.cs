/*
 * Data-contract refund-transfer request built on PayLinkRequestBase. It adds the transaction and
 * its amounts and a list of RefundMerchant entries.
 */
using Common.Message.CubeMessages.PayLink;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Common.Message.MoMoPayManagement
{
    [DataContract]
    public class MomoPayRefundTransferReq : PayLinkRequestBase
    {
        [DataMember]
        public long? TransactionId { get; set; }

        [DataMember]
        public long TransactionAmount { get; set; }

        [DataMember]
        public decimal Amount { get; set; }

        /// <summary>
        /// One entry per merchant in the refund; the list stays null unless it is assigned.
        /// </summary>
        [DataMember]
        public List<RefundMerchant> RefundMerchants { get; set; }

    }
}
