/*
 * Returns the matching BankMDRExceptional records as one list; the property is virtual, so a
 * subclass can override it.
 */
using Common.DbPropertyLayer;
using Framework.Definitions.Transform;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Common.Message.BankMessages
{
    [DataContract]
    public class FetchBankMDRExceptionalRes : TransformResponseBase
    {
        [DataMember]
        public virtual List<BankMDRExceptional> BankMDRExceptional { get; set; }
    }
}
