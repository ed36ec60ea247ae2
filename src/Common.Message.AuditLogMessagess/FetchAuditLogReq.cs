/*
 * Request for audit log entries by session id, role type, log id, user name and an action date
 * range whose nullable bounds may each be left null.
 */
using Framework.Definitions.Transform;
using System;
using System.Runtime.Serialization;

namespace Common.Message.AuditLogMessagess
{
    [DataContract]
    public class FetchAuditLogReq : TransformRequestBase
    {
        [DataMember]
        public string AuditSessionId { get; set; }
        [DataMember]
        public string RequestorRoleType { get; set; }
        [DataMember]
        public int AuditLogId { get; set; }
        [DataMember]
        public Nullable<DateTime> MinActionDate { get; set; }
        [DataMember]
        public Nullable<DateTime> MaxActionDate { get; set; }
        [DataMember]
        public string UserName { get; set; }

    }
}
