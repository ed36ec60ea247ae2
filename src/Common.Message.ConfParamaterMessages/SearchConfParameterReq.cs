/*
 * Filters a ConfParameter search by key, value, an optional SystemConfig flag and a bank id, which
 * is 0 when unset.
 */
using System.Runtime.Serialization;

namespace Common.Message.ConfParamaterMessages
{
    [DataContract]
    public class SearchConfParamReq : SearchRequestBase
    {
        [DataMember]
        public string ParamKey { get; set; }
        [DataMember]
        public string ParamValue { get; set; }
        [DataMember]
        public bool? SystemConfig { get; set; }
        [DataMember]
        public long BankId { get; set; }
    }
}
