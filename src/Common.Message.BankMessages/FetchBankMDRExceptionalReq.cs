/*
 * Request for bank MDR exceptions, carrying a template id, an MDRExpRules value and a single
 * exception id as selectors.
 */
using Common.Constants;
using Common.DbPropertyLayer;
using Framework.Definitions.Transform;
using System.Runtime.Serialization;

namespace Common.Message.BankMessages
{
    [DataContract]
    public class FetchBankMDRExceptionalReq : TransformRequestBase
    {
        /// <summary>
        /// Both ids are non-nullable longs, so an unset one is sent as 0.
        /// </summary>
        [DataMember]
        public long MDRTemplateId { get; set; }

        [DataMember]
        public MDRExpRules MDRExpRules { get; set; }

        [DataMember]
        public long BankMDRExceptionalId { get; set; }
    }
}
