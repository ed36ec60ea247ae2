/*
 * One logged system event: EventType is always set, while the time, parent id, subtype and file
 * index are nullable and may be absent.
 */
using System;

namespace SOLRANEX.EntityDBHelper
{
    public partial class SystemEventLog
    {
        public int ID { get; set; }
        public Nullable<System.DateTime> DateTime { get; set; }
        public string EventData { get; set; }
        public int EventType { get; set; }
        public Nullable<int> ParentEventLogId { get; set; }
        public Nullable<int> EventSubType { get; set; }
        public Nullable<int> FileIndex { get; set; }
    }
}
