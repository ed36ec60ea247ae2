/*
 * Data-contract request identifying a settlement transfer by a Guid ReferenceId, the transaction
 * id and the host.
 */
using Framework.Definitions.Transform;
using System;
using System.Runtime.Serialization;

namespace Common.Message.MoMoPayManagement
{
    [DataContract]
    public class MoMoPayTransferSettelmentReq : TransformRequestBase
    {

        [DataMember]
        public Guid ReferenceId { get; set; }

        [DataMember]
        public long TransactionId { get; set; }

        [DataMember]
        public int HostId { get; set; }
    }
}
