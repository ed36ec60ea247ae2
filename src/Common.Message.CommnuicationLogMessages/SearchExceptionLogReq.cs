/*
 * Filters an exception log search by an optional date range, a ticket number that is 0 when unset,
 * and a nullable TotalCountParam.
 */
using System;
using System.Runtime.Serialization;

namespace Common.Message.CommnuicationLogMessages
{
    [DataContract]
    public class SearchExceptionLogReq : SearchRequestBase
    {
        [DataMember]
        public DateTime? DateFrom { get; set; }
        [DataMember]
        public DateTime? DateTo { get; set; }
        [DataMember]
        public long TicketNo { get; set; }
        [DataMember]
        public int? TotalCountParam { get; set; }
    }
}
