/*
 * Returns SearchBank rows and a TotalCount; the count is a separate member, so it need not equal
 * Banks.Count.
 */
using Common.DbPropertyLayer;
using Framework.Definitions.Transform;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Common.Message.BankMessages
{
    [DataContract]
    public class SearchBankRes : TransformResponseBase
    {
        [DataMember]
        public List<SearchBank> Banks { get; set; }
        [DataMember]
        public int TotalCount { get; set; }
    }
}
