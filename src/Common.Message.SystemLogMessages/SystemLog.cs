/*
 * Search request and response for system log entries, plus SystemLogOuterFileData, a holder of
 * event text and a timestamp that carries no serialization attributes.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Common.DbPropertyLayer;
using Framework.Definitions.Transform;

namespace Common.Message.SystemLogMessages
{
    public class SystemLogOuterFileData
    {
        public long ID { get; set; }
        public string EventData { get; set; }
        public DateTime EventDateTime { get; set; }
    }
    #region SearchSystemLog
    [DataContract]
    public class SearchSystemLogReq : SearchRequestBase
    {
        /// <summary>
        /// Every filter here is nullable, so a request can leave out either date-time bound,
        /// EventData, EventType or EventSubType independently.
        /// </summary>
        [DataMember]
        public DateTime? DateTimeFrom { get; set; }
        [DataMember]
        public DateTime? DateTimeTo { get; set; }
        [DataMember]
        public string EventData { get; set; }
        [DataMember]
        public int? EventType { get; set; }
        [DataMember]
        public int? EventSubType { get; set; }
    }

    [DataContract]
    public class SearchSystemLogRes : TransformResponseBase
    {
        [DataMember]
        public List<SearchSystemLog> SystemLogs { get; set; }
        /// <summary>
        /// This is held apart from SystemLogs, and nothing here derives it from the list.
        /// </summary>
        [DataMember]
        public int TotalCount { get; set; }
    }
    #endregion SearchSystemLog
}
