/*
 * Holds SMS log search filters on top of the shared search request base, serialized through its
 * DataMember properties.
 */
using Framework.Definitions.Transform;
using System;
using System.Runtime.Serialization;

namespace Common.Message.SMSLogMessages
{
    [DataContract]
    public class SearchSmsLogReq : SearchRequestBase
    {
        [DataMember]
        public string MobileNumber { get; set; }

        [DataMember]
        public string SmsContent { get; set; }

        [DataMember]
        public string Gateway { get; set; }

        [DataMember]
        public string Status { get; set; }

        /// <summary>
        /// Nullable, so either date bound can be null instead of DateTime.MinValue.
        /// </summary>
        [DataMember]
        public DateTime? DateFrom { get; set; }

        [DataMember]
        public DateTime? DateTo { get; set; }

        [DataMember]
        public long BankId { get; set; }
    }
}
