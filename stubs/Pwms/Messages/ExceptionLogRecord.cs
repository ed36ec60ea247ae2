// Stands in for the PWMS wallet host: one record of its exception log, one per request it refused; on the wire it has
// the shape of the program's Common.DbPropertyLayer.ExceptionLog.
using System;

namespace Stubs.Pwms.Messages
{
    public class ExceptionLogRecord
    {
        public long Id { get; set; }

        /// <summary>Why the request was refused (in English).</summary>
        public string Message { get; set; }

        /// <summary>"PWMS " and the action the request was posted to.</summary>
        public string Source { get; set; }

        public string StackTrace { get; set; }
        public string InnerException { get; set; }

        /// <summary>The request as received.</summary>
        public string Data { get; set; }

        /// <summary>The communication log record of the request.</summary>
        public long? CommunicationLogId { get; set; }

        public DateTime DateTime { get; set; }

        /// <summary>The kind of refusal (see RefusalKind).</summary>
        public string ExceptionType { get; set; }

        public int FileIndex { get; set; }

        /// <summary>In a search's answer, the number of records the search found.</summary>
        public int TotalCount { get; set; }

        public string FilePrefix { get; set; }

        public ExceptionLogRecord Copy()
        {
            return (ExceptionLogRecord)MemberwiseClone();
        }
    }
}
