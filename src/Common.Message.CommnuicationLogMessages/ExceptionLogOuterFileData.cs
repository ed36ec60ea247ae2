/*
 * Plain data holder for one logged exception: its time, message, source, stack trace, type name
 * and inner exception as text.
 */
using System;

namespace Common.Message.CommnuicationLogMessages
{
    public class ExceptionLogOuterFileData
    {
        public long Id { get; set; }
        public DateTime ExceptionDateTime { get; set; }
        public string Message { get; set; }
        public string Source { get; set; }
        public string StackTrace { get; set; }
        public string ExceptionType { get; set; }
        public string InnerException { get; set; }
    }
}
