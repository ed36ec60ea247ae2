// Stands in for the PWMS wallet host: the SearchExceptionLog answer, as the program's ExceptionLogExtRes reads it.
using System.Collections.Generic;

namespace Stubs.Pwms.Messages
{
    public class ExceptionLogExtRes : PwmsResponseBase
    {
        public List<ExceptionLogRecord> Logs { get; set; }
        public int TotalCount { get; set; }
    }
}
