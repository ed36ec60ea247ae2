/*
 * Returns SearchCommunicationLog rows in Logs, with a TotalCount kept as its own member, so it
 * need not match Logs.Count.
 */
using Common.DbPropertyLayer;
using Framework.Definitions.Transform;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Common.Message.CommnuicationLogMessages
{
    [DataContract]
    public class SearchCommunicationLogRes : TransformResponseBase
    {
        [DataMember]
        public List<SearchCommunicationLog> Logs { get; set; }
        [DataMember]
        public int TotalCount { get; set; }
    }
}
