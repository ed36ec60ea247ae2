/*
 * Returns the SMS log rows found by a search, with a total count carried separately from the
 * list's own length.
 */
using Common.DbPropertyLayer;
using Framework.Definitions.Transform;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Common.Message.SMSLogMessages
{
    [DataContract]
    public class SearchSmsLogRes : TransformResponseBase
    {
        [DataMember]
        public List<SearchSmsLog> SmsLogs { get; set; }

        [DataMember]
        public int TotalCount { get; set; }
    }
}
