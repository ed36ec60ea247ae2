/*
 * Search request and reply for refund transaction details. The request filters by merchant,
 * terminal, transaction and master transaction ids and by a date. Every filter is nullable, so
 * each can be left out. The reply returns a list of view models with a TotalCount kept apart from
 * the list's own count.
 */
using Framework.Definitions.Transform;
using System;
using System.Runtime.Serialization;
using System.Collections.Generic;

namespace Common.Message.TransactionMessages
{
    [DataContract]
    public class FetchMomoPayRefundTransactionDetailsReq : SearchRequestBase
    {
        [DataMember]
        public long? MerchantId { get; set; }
        [DataMember]
        public long? TerminalId { get; set; }
        [DataMember]
        public long? TransactionId { get; set; }
        [DataMember]
        public long? MasterTransactionId { get; set; }
        [DataMember]
        public DateTime? DateTime { get; set; }

    }
    [DataContract]
    public class FetchMomoPayRefundTransactionDetailsRes : TransformResponseBase
    {
        [DataMember]
        public List<MomoPayRefundTransactionDetailsViewModel> MomoPayRefundTxnDetails { get; set; }
        [DataMember]
        public int TotalCount { get; set; }
    }


    /// <summary>
    /// One refund detail row. Amounts are longs, so only whole values fit. TransactionAmount always
    /// has a value, while the delivery amount and logistic fees are nullable and may be absent.
    /// </summary>
    public class MomoPayRefundTransactionDetailsViewModel
    {
        public long Id { get; set; }
        public int Stage { get; set; }
        public int Status { get; set; }
        public string Reason { get; set; }
        public long MerchantRefId { get; set; }
        public long TerminalNodeId { get; set; }
        public long? TransactionId { get; set; }
        public long? MasterTransactionId { get; set; }
        public DateTime? DateTime { get; set; }
        public long MerchantId { get; set; }
        public long TerminalId { get; set; }
        public long TransactionAmount { get; set; }
        public long? TransactionDeliveryAmount { get; set; }
        public long? TransactionLogisticFees { get; set; }
    }




}
