/*
 * Request data contract carrying session, audit-log session and caller IP strings plus pipeline
 * parent and current user ids; the ids are nullable, so when unset they serialize as null rather
 * than zero.
 */
using System;
using System.Runtime.Serialization;

namespace Framework.Definitions.PrivoraBill
{
    [DataContract]
    public class PrivoraBillRequestBase: RequestBase
    {
        [DataMember]
        public String SessionId { get; set; }
        [DataMember]
        public String AuditLogSessionId { get; set; }
        [DataMember]
        public String RequestIp { get; set; }
        [DataMember]
        public Int64? PipelineParentId { get; set; }
        [DataMember]
        public Int32? CurrentUserId { get; set; }
    }
}
