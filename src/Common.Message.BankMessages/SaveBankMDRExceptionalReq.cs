/*
 * Sends a list of BankMDRExceptional records to be saved, together with a RuleTypeId integer.
 */
using Common.DbPropertyLayer;
using Framework.Definitions.Transform;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Common.Message.BankMessages
{
    [DataContract]
    public class SaveBankMDRExceptionalReq : TransformRequestBase
    {
        [DataMember]
        public virtual List<BankMDRExceptional> BankMDRExceptional { get; set; }

        /// <summary>
        /// A plain int, so an unset rule type arrives as 0.
        /// </summary>
        [DataMember]
        public virtual int RuleTypeId { get; set; }
    }
}
