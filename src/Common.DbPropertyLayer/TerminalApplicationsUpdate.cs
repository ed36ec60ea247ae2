/*
 * Ties an application version to a terminal node and an update date, with IsExecuted recording
 * whether that update has run.
 */
using System;

namespace Common.DbPropertyLayer
{
    public class TerminalApplicationsUpdate
    {
        public virtual int Id { get; set; }
        public virtual int NodeId { get; set; }
        public virtual int ApplicationVersionId { get; set; }
        public virtual DateTime UpdateDate { get; set; }
        public virtual bool IsExecuted { get; set; }
    }
}
