/*
 * Selects a bank MDR template by its own id and by bank id. Both are plain longs and default to 0
 * when unset.
 */
using Common.DbPropertyLayer;
using Framework.Definitions.Transform;
using System.Runtime.Serialization;

namespace Common.Message.BankMessages
{
    [DataContract]
    public class FetchBankMDRTemplateReq : TransformRequestBase
    {
        [DataMember]
        public virtual long BankMDRTemplateId { get; set; }

        [DataMember]
        public virtual long BankId { get; set; }
    }
}
