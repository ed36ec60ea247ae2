/*
 * Entity for one logged exception with its data and time, optionally tied to a CommunicationLog
 * row and to a file by prefix and index.
 */
using System;

namespace SOLRANEX.EntityDBHelper
{
    public partial class ExceptionLog
    {
        public long Id { get; set; }
        public string Data { get; set; }
        public Nullable<long> CommunicationLogId { get; set; }
        public System.DateTime DateTime { get; set; }
        public Nullable<int> FileIndex { get; set; }
        public string FilePrefix { get; set; }
    
        public virtual CommunicationLog CommunicationLog { get; set; }
    }
}
