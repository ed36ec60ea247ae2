/*
 * Returns SearchBankMDRTemplate rows together with a TotalCount integer that is kept apart from
 * the list's own count.
 */
using Common.DbPropertyLayer;
using Framework.Definitions.Transform;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Common.Message.BankMessages
{
    [DataContract]
    public class SearchBankMDRTemplateRes : TransformResponseBase
    {
        [DataMember]
        public List<SearchBankMDRTemplate> BankMDRTemplates { get; set; }
        [DataMember]
        public int TotalCount { get; set; }
    }
}
