/*
 * Holds audit figures per user and session: an AuditCounts value, minimum and maximum action
 * dates, an action value, and TotalCount.
 */
using System;

namespace Common.DbPropertyLayer
{
    public class SearchAuditLog
    {
        public virtual int TotalCount { get; set; }
        public int AuditCounts { get; set; }
        public long UserId { get; set; }
        public string UserName { get; set; }
        public string SessionId { get; set; }
        public DateTime MinActionDate { get; set; }
        public DateTime MaxActionDate { get; set; }
        public string ActionValue { get; set; }
    }
}
