/*
 * Requests the email templates of one bank, chosen by BankId, which is 0 when unset.
 */
using System.Runtime.Serialization;
using Framework.Definitions.Transform;

namespace Common.Message.BankMessages
{
    [DataContract]
    public class FetchEmailTemplateReq : TransformRequestBase
    {
        [DataMember]
        public long BankId { get; set; }
    }
}
