/*
 * Requests MDRTemplate rows by a bank MDR template id, which is a plain long.
 */
using Framework.Definitions.Transform;
using System.Runtime.Serialization;

namespace Common.Message.BankMessages
{
    [DataContract]
    public class FetchMDRTemplateReq : TransformRequestBase
    {
        [DataMember]
        public virtual long BankMDRTemplateId { get; set; }
    }
}
