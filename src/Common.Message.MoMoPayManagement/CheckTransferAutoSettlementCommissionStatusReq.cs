/*
 * Data-contract request to check the status of an auto-settlement commission transfer. It
 * identifies merchant, terminal, transaction and host by long ids and carries a Guid ReferenceId.
 */
using Framework.Definitions.Transform;
using System;
using System.Runtime.Serialization;

namespace Common.Message.MoMoPayManagement
{
    [DataContract]
    public class CheckTransferAutoSettlementCommissionStatusReq : TransformRequestBase
    {
        [DataMember]
        public long MerchantRefId { get; set; }

        [DataMember]
        public long TerminalNodeId { get; set; }

        [DataMember]
        public long TransactionId { get; set; }

        [DataMember]
        public long HostId { get; set; }

        /// <summary>
        /// With no Name set on [DataMember], the property name itself is the serialized member
        /// name, so renaming it changes the wire format.
        /// </summary>
        [DataMember]
        public long transactionAmount { get; set; }


        [DataMember]
        public Guid ReferenceId { get; set; }
    }
}
