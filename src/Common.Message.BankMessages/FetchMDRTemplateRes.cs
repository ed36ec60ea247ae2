/*
 * Returns a list of MDRTemplate rows; unlike FetchBankMDRTemplateRes, it carries no template
 * header and no exceptions.
 */
using Common.DbPropertyLayer;
using Framework.Definitions.Transform;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Common.Message.BankMessages
{
    [DataContract]
    public class FetchMDRTemplateRes : TransformResponseBase
    {
        [DataMember]
        public virtual List<MDRTemplate> MDRTemplate { get; set; }
    }
}
