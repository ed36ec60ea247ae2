/*
 * Logs a system event as free-text data with an integer type, plus an optional subtype, time, file
 * index and parent event id.
 */
using System;

namespace Common.DbPropertyLayer
{
    public class SystemEventLog
    {
        public virtual int ID { get; set; }
        public virtual DateTime? DateTime { get; set; }
        public virtual string EventData { get; set; }
        public virtual int EventType { get; set; }
        public virtual int? ParentEventLogId { get; set; }
        public virtual int? EventSubType { get; set; }
        public virtual int? FileIndex { get; set; }
    }
}
