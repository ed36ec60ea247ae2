/*
 * Response contract returning two 64-bit ids, a merchant request id and a merchant request message
 * id. Both read as 0 when not set.
 */
using Framework.Definitions.DataContract;
using Framework.Definitions.DataManager;
using Common.Message.UserManagement;
using Framework.Definitions.ExceptionHandling;
using System;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;

namespace Common.Message.CubeMessages.PayLink
{
    [DataContract]
    public class OpenSupportTicketRes : PayLinkResponseBase
    {
        [DataMember]
        public Int64 MerchantRequestId { get; set; }
        [DataMember]
        public Int64 MerchantRequestMessageId { get; set; }

    }
}
