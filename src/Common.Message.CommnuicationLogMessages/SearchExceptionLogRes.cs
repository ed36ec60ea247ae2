/*
 * Returns ExceptionLog records in Logs with a separate TotalCount, following the same shape as
 * SearchCommunicationLogRes.
 */
using Common.DbPropertyLayer;
using Framework.Definitions.Transform;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Common.Message.CommnuicationLogMessages
{
    [DataContract]
    public class SearchExceptionLogRes : TransformResponseBase
    {
        [DataMember]
        public List<ExceptionLog> Logs { get; set; }
        [DataMember]
        public int TotalCount { get; set; }
    }
}
