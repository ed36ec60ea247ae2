/*
 * Request contract for opening a support ticket, with a request type, details, comments, an
 * optional severity and the user id.
 */
using Framework.Definitions.DataContract;
using Common.Message.UserManagement;
using Framework.Definitions.ExceptionHandling;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;

namespace Common.Message.CubeMessages.PayLink
{
    [DataContract]
    public class OpenSupportTicketReq : PayLinkRequestBase
    {

        [DataMember]
        public int RequestTypeId { get; set; }

        [DataMember]
        public string Details { get; set; }

        [DataMember]
        public string Comments { get; set; }

        /// <summary>
        /// Nullable, so a ticket can be sent without a severity. RequestTypeId and UserId, being
        /// plain ints, read as 0 when absent instead.
        /// </summary>
        [DataMember]
        public int? SeverityTypeId { get; set; }

        [DataMember]
        public int UserId { get; set; }
    }
}
