/*
 * Search request sending a query string and a sort string; each is omitted from the JSON while
 * null.
 */
using System.Runtime.Serialization;

namespace Common.Message.IntegrationMessages.CyberSource
{
    [DataContract]
    public class TransactionSearchReq : CyberSourceReq
    {
        [DataMember(EmitDefaultValue = false)]
        public string query { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string sort { get; set; }
    }
}
