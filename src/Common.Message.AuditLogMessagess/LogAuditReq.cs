/*
 * Request carrying two entities to record: an Audit for the user and an AuditactionLog for the
 * action.
 */
using Common.DbPropertyLayer;
using Framework.Definitions.Transform;
using System.Runtime.Serialization;

namespace Common.Message.AuditLogMessagess
{
    [DataContract]
    public class LogAuditReq : TransformRequestBase
    {
        [DataMember]
        public Audit UserAudit { get; set; }
        [DataMember]
        public AuditactionLog UserAction { get; set; }

    }
}
