// Stands in for the PWMS wallet host: the SearchCommunicationLog answer, as the program's CommunicationLogSearchExtRes
// reads it.
using System.Collections.Generic;

namespace Stubs.Pwms.Messages
{
    public class CommunicationLogSearchExtRes : PwmsResponseBase
    {
        public List<CommunicationLogRecord> Logs { get; set; }
        public int TotalCount { get; set; }
    }
}
