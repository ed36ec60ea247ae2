/*
 * Search response with a page of SearchAuditDetailsLog rows and TotalCount, an int that nothing
 * here ties to the list's length.
 */
using Common.DbPropertyLayer;
using Framework.Definitions.Transform;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Common.Message.AuditLogMessagess
{
    [DataContract]
    public class SearchAuditDetailsLogRes : TransformResponseBase
    {
        [DataMember]
        public List<SearchAuditDetailsLog> AuditDetailsLog { get; set; }

        [DataMember]
        public int TotalCount { get; set; }
    }
}
