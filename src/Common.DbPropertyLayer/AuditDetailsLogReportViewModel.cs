/*
 * Carries one row of the audit details export with every column as a string; all properties are
 * virtual, so a subclass can override any of them.
 */
namespace Common.DbPropertyLayer
{
    /// <summary>A row of the audit details export.</summary>
    public class AuditDetailsLogReportViewModel
    {
        public virtual string AuditLogId { get; set; }
        /// <summary>
        /// This is text rather than a DateTime, so its format is whatever was written when the row
        /// was filled.
        /// </summary>
        public virtual string ActionDate { get; set; }
        public virtual string Maker { get; set; }
        public virtual string Checker { get; set; }
        public virtual string IPAddress { get; set; }
        public virtual string OperationType { get; set; }
        public virtual string ActionType { get; set; }
        public virtual string ActionDetails { get; set; }
        public virtual string DestinationName { get; set; }
        public virtual string Details { get; set; }
    }
}
