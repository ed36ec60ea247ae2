/*
 * Search response with a page of SearchAuditLog rows and TotalCount; the list is null until the
 * sender assigns it.
 */
using Common.DbPropertyLayer;
using Framework.Definitions.Transform;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Common.Message.AuditLogMessagess
{
    [DataContract]
    public class SearchAuditLogRes : TransformResponseBase
    {
        [DataMember]
        public List<SearchAuditLog> AuditLogs { get; set; }
        [DataMember]
        public int TotalCount { get; set; }
    }
}
