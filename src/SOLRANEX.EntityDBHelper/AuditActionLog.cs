/*
 * Records one named action with its value and date under an Audit, optionally carrying pipeline,
 * action and operation codes, serialized old data, a destination, a bank id and a
 * configuration-change detail.
 */
using System;

namespace SOLRANEX.EntityDBHelper
{
    public partial class AuditActionLog
    {
        public AuditActionLog()
        {}

        public int Id { get; set; }
        /// <summary>
        /// Not nullable, so each log must belong to an Audit row.
        /// </summary>
        public int AuditID { get; set; }
        public DateTime ActionDate { get; set; }
        public string ActionName { get; set; }
        public string ActionValue { get; set; }
        public long? PipelineId { get; set; }
        public int? ActionType { get; set; }
        public int? OperationType { get; set; }
        public string OldDataUpdateSerialized { get; set; }
        public string Destination { get; set; }
        public long? BankId { get; set; }

        public virtual Audit Audit { get; set; }
        public virtual AuditActionLog_AuditConfigurationChangeAction AuditActionLog_AuditConfigurationChangeAction { get; set; }
    }
}
