/*
 * Submits bulk dispute content for validation: the dispute text, file name and path, bank and an
 * integer Count.
 */
using Framework.Definitions.Transform;
using System.Runtime.Serialization;

namespace Common.Message.TransactionMessages
{
    [DataContract]
    public class ValidateBulkDisputeReq : TransformRequestBase
    {
        [DataMember]
        public string Dispute { get; set; }
        [DataMember]
        public string FileName { get; set; }
        [DataMember]
        public string FilePath { get; set; }
        [DataMember]
        public long BankId { get; set; }
        [DataMember]
        public int Count { get; set; }
    }
}
