/*
 * Response holding the list of Bank records from a fetch of all banks, alongside the members
 * inherited from TransformResponseBase.
 */
using Common.DbPropertyLayer;
using Framework.Definitions.Transform;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Common.Message.BankMessages
{
    [DataContract]
    public class FetchAllBankRes : TransformResponseBase
    {
        [DataMember]
        public List<Bank> Banks { get; set; }
    }
}
