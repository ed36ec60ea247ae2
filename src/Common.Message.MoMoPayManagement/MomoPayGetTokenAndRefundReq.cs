/*
 * Data-contract request to get a token and then refund. It combines the identity fields of
 * GetMoMoPayMerchantInfoReq (Guid Id, auth request id, mobile number, host) with the refund
 * details carried by MomoPayCheckRefundStatusReq.
 */
using Framework.Definitions;
using System;
using System.Runtime.Serialization;

namespace Common.Message.MoMoPayManagement
{
    [DataContract]
    public class MomoPayGetTokenAndRefundReq : RequestBase
    {

        [DataMember]
        public Guid Id { get; set; }

        /// <summary>
        /// PascalCase here, while the info and reset-password requests use auth_req_id; the
        /// serialized names therefore differ.
        /// </summary>
        [DataMember]
        public string AuthReqId { get; set; }

        [DataMember]
        public string MobileNumber { get; set; }

        [DataMember]
        public int HostId { get; set; }

        [DataMember]
        public long TransactionAmount { get; set; }

        [DataMember]
        public long TransactionId { get; set; }

        /// <summary>
        /// A nullable int, unlike the non-nullable merchant ids elsewhere, so it may be null.
        /// </summary>
        [DataMember]
        public int? MerchantRefId { get; set; }

        [DataMember]
        public long TerminalNodeId { get; set; }

        [DataMember]
        public bool IsMomo { get; set; }

        [DataMember]
        public long? MasterTransactionId { get; set; }

        [DataMember]
        public bool IsMaster { get; set; }

        [DataMember]
        public long? TransactionDeliveryAmount { get; set; }

        [DataMember]
        public string BaseURL { get; set; }

        [DataMember]
        public long? TransactionLogisticFees { get; set; }
    }
}
