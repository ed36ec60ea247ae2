/*
 * Carries a refund request against a master transaction: the total amount to return and a list of
 * RefundMerchant entries splitting it.
 */
using Common.Message.CubeMessages.PayLink;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Common.Message.IXNETRORefund
{
    public class IXNETRORefundReq : PayLinkRequestBase
    {
        [DataMember]
        public long MasterTransactionId { get; set; }
        [DataMember]
        public decimal Amount { get; set; }
        [DataMember]
        public List<RefundMerchant> RefundMerchants { get; set; }

    }
}
