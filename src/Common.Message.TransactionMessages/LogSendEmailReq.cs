/*
 * Carries a nullable transaction id and an email address, the same members as
 * FetchLogSendEmailReq.
 */
using Framework.Definitions.Transform;
using System.Runtime.Serialization;

namespace Common.Message.TransactionMessages
{
    [DataContract]
    public class LogSendEmailReq : TransformRequestBase
    {

        [DataMember]
        public long? TxnId { get; set; }

        [DataMember]
        public string Email { get; set; }
    }
}
