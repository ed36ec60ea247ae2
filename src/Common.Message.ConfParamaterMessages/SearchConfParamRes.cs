/*
 * Returns SearchConfParameter rows in ConfParams with a separate TotalCount integer, in the same
 * shape as the other search responses.
 */
using Common.DbPropertyLayer;
using Framework.Definitions.Transform;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Common.Message.ConfParamaterMessages
{
    [DataContract]
    public class SearchConfParamRes : TransformResponseBase
    {
        [DataMember]
        public List<SearchConfParameter> ConfParams { get; set; }
        [DataMember]
        public int TotalCount { get; set; }
    }
}
