/*
 * Stores one logged exception as text fields, with a timestamp, a type name and an optional
 * communication log link.
 */
using System;

namespace Common.DbPropertyLayer
{
    public class ExceptionLog
    {
        public virtual long Id { get; set; }
        public virtual string Message { get; set; }
        public virtual string Source { get; set; }
        public virtual string StackTrace { get; set; }
        /// <summary>
        /// InnerException and Data are strings, so those parts of an exception have to be turned
        /// into text before they are stored here.
        /// </summary>
        public virtual string InnerException { get; set; }
        public virtual string Data { get; set; }
        public virtual long? CommunicationLogId { get; set; }
        public virtual DateTime DateTime { get; set; }
        public virtual string ExceptionType { get; set; }

        public virtual int FileIndex { get; set; }
        public virtual int TotalCount { get; set; }
        public virtual string FilePrefix { get; set; }

    }
}
