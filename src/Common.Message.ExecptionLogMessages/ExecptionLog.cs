/*
 * Messages that submit an exception as one serialized string and get back a long ExceptionLogId,
 * plus request and response pairs that read ExceptionLog records one at a time or as a list.
 */
using Common.DbPropertyLayer;
using Framework.Definitions.Transform;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Common.Message.ExecptionLogMessages
{
    [DataContract]
    public class LogExceptionReq : TransformRequestBase
    {
        [DataMember]
        public string SerializedException { get; set; }
    }

    [DataContract]
    public class LogExceptionRes : TransformResponseBase
    {
        [DataMember]
        public long ExceptionLogId { get; set; }
    }

    /// <summary>
    /// These four fetch types carry no DataContract or DataMember attributes, unlike the logging
    /// pair above.
    /// </summary>
    public class FetchAllExceptionLogRes : TransformResponseBase
    {
        public List<ExceptionLog> ExceptionLogs { get; set; }
    }

    public class FetchAllExceptionLogReq : TransformRequestBase
    {
        public long CommunicationogId { get; set; }
    }
    
    public class FetchExceptionLogReq : TransformRequestBase
    {
        public long ExceptionLogId { get; set; }
    }

    public class FetchExceptionLogRes : TransformResponseBase
    {
        public ExceptionLog ExceptionLog { get; set; }
    }
}
