/*
 * Returns a bank MDR template header, its MDRTemplate rows and its exception entries, the same
 * three members that SaveBankMDRTemplateReq carries.
 */
using Common.DbPropertyLayer;
using Framework.Definitions.Transform;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Common.Message.BankMessages
{
    [DataContract]
    public class FetchBankMDRTemplateRes : TransformResponseBase
    {
        [DataMember]
        public virtual BankMDRTemplate BankMDRTemplate { get; set; }

        [DataMember]
        public virtual List<MDRTemplate> MDRTemplate { get; set; }

        /// <summary>
        /// Typed as BankMDRExceptionalVM, so each exception entry also carries a ChanelId.
        /// </summary>
        [DataMember]
        public virtual List<BankMDRExceptionalVM> BankMDRExceptional { get; set; }
    }
}
