/*
 * Filters a bank MDR template search by an optional bank id and a template name.
 */
using System.Runtime.Serialization;

namespace Common.Message.BankMessages
{
    [DataContract]
    public class SearchBankMDRTemplateReq : SearchRequestBase
    {
        [DataMember]
        public long? BankId { get; set; }

        [DataMember]
        public string TemplateName { get; set; }
    }
}
