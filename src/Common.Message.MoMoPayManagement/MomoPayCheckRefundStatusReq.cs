/*
 * Data-contract request to check a refund's status. Beyond ReferenceId it carries the same refund
 * details as MoMoPayAuthorizeMerchantForRefundReq, with merchant and terminal as ids instead of
 * entities.
 */
using Framework.Definitions;
using System;
using System.Runtime.Serialization;

namespace Common.Message.MoMoPayManagement
{
    [DataContract]
    public class MomoPayCheckRefundStatusReq : RequestBase
    {
        [DataMember]
        public Guid ReferenceId { get; set; }

        [DataMember]
        public long TransactionId { get; set; }

        /// <summary>
        /// An int here, where several other requests carry MerchantRefId as a long, so values must
        /// fit in 32 bits.
        /// </summary>
        [DataMember]
        public int MerchantRefId { get; set; }

        [DataMember]
        public long TerminalNodeId { get; set; }

        [DataMember]
        public int HostId { get; set; }

        [DataMember]
        public long TransactionAmount { get; set; }

        [DataMember]
        public bool IsMomo { get; set; }

        /// <summary>
        /// Nullable long, so the master transaction may be absent; IsMaster below defaults to
        /// false.
        /// </summary>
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
