/*
 * Returns support ticket messages from a search in MerchantRequestMessageList, with TotalCount
 * reported separately from that list's length.
 */
using Common.DbPropertyLayer;
using Framework.Definitions.Transform;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Common.Message.SupportTicketMessages
{
    [DataContract]
    public class SearchSupportTicketMessageRes : TransformResponseBase
    {
        [DataMember]
        public List<SearchSupportTicketMessage> MerchantRequestMessageList { get; set; }

        [DataMember]
        public int TotalCount { get; set; }
    }
}
