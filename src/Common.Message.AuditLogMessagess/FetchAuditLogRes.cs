/*
 * Response returning a list of AuditactionLog entries with TotalCount and UserBankId, a nullable
 * long so a missing bank differs from zero.
 */
using Common.DbPropertyLayer;
using Framework.Definitions.Transform;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Common.Message.AuditLogMessagess
{
    [DataContract]
    public class FetchAuditLogRes : TransformResponseBase
    {
        [DataMember]
        public List<AuditactionLog> AuditActionLogs { get; set; }

        [DataMember]
        public int TotalCount { get; set; }
        [DataMember]
        public long? UserBankId { get; set; }

    }
}
