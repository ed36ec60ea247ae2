/*
 * Paged search over audit logs by user name, long BankId, requester role type and a start and end
 * date; the dates are nullable, and the bank id defaults to zero.
 */
using Common.DbPropertyLayer;
using Framework.Definitions.Transform;
using System;
using System.Runtime.Serialization;

namespace Common.Message.AuditLogMessagess
{
    [DataContract]
    public class SearchAuditLogReq : SearchRequestBase
    {
        [DataMember]
        public string UserName { get; set; }
        [DataMember]
        public long BankId { get; set; }
        [DataMember]
        public DateTime? StartDate { get; set; }
        [DataMember]
        public DateTime? EndDate { get; set; }
        [DataMember]
        public string RequestorRoleType { get; set; }
    }
}
