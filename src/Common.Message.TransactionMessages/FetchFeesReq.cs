/*
 * Queries fees using optional id, bank and type filters; the nullable members can be left unset,
 * while IsSystem always carries a value and defaults to false.
 */
using Framework.Definitions.Transform;
using System.Runtime.Serialization;

namespace Common.Message.TransactionMessages
{
    [DataContract]
    public class FetchFeesReq : TransformRequestBase
    {
        [DataMember]
        public long? Id { get; set; }

        [DataMember]
        public long? BankId { get; set; }

        [DataMember]
        public int? TypeId { get; set; }

        [DataMember]
        public bool IsSystem { get; set; }
    }
}
