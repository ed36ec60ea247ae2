/*
 * Refund request data contract that bundles the merchant, the channel settings from a
 * FetchMerchantChannelRes, the original Transaction, the refund amount and reason, and the refund
 * detail data. It also carries flags for multiple refunds and shadow updates.
 */
using System.Runtime.Serialization;
using Framework.Definitions;

namespace Common.Message.Framework.core
{
    [DataContract]
    public class PWMSRefundReq:RequestBase
    {
        [DataMember]
        public Common.DbPropertyLayer.Merchant CurrentMerchant { get; set; }
        [DataMember]
        public FetchMerchantChannelRes MerchantChannel { get; set; }
        [DataMember]
        public decimal Amount { get; set; }
        [DataMember]
        public string RefundReason { get; set; }
        [DataMember]
        public Common.DbPropertyLayer.Transaction Txn { get; set; }

        [DataMember]
        public bool IsEnableMultiRefund { get; set; }
        [DataMember]
        public bool IsShadowUpdated { get; set; }
        [DataMember]
        public Common.DbPropertyLayer.RefundTransactionDetails RefundTransactionDetails { get; set; }
    }
}
