/*
 * Data-contract request to check a transfer from a merchant. It carries a Guid ReferenceId,
 * merchant, terminal, transaction, host and master transaction ids, the mobile number, a long
 * amount and optional fee amounts.
 */
using Framework.Definitions.Transform;
using System;
using System.Runtime.Serialization;

namespace Common.Message.MoMoPayManagement
{
    [DataContract]
    public class ChkTransferFromMerchantReq : TransformRequestBase
    {

        [DataMember]
        public Guid ReferenceId { get; set; }

        [DataMember]
        public long MerchantRefId { get; set; }

        [DataMember]
        public long TerminalNodeId { get; set; }

        [DataMember]
        public string MobileNumber { get; set; }

        [DataMember]
        public long TransactionId { get; set; }

        [DataMember]
        public long HostId { get; set; }

        [DataMember]
        public long TransactionAmount { get; set; }

        [DataMember]
        public long MasterTransactionId { get; set; }

        /// <summary>
        /// This and TransactionDeliveryAmount are nullable longs, so either may be omitted.
        /// </summary>
        [DataMember]
        public long? TransactionLogisticFees { get; set; }
        [DataMember]
        public long? TransactionDeliveryAmount { get; set; }

    }
}
