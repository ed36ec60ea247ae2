/*
 * Search request for support ticket messages, filtered by one RequestId value.
 */
using Framework.Definitions.Transform;
using System.Runtime.Serialization;

namespace Common.Message.SupportTicketMessages
{
    [DataContract]
    public class SearchSupportTicketMessageReq : SearchRequestBase
    {
        [DataMember]
        public long RequestId { get; set; }
    }
}
