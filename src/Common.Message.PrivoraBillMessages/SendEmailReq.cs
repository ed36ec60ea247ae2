/*
 * Asks for an email to be sent, carrying only a body string; no recipient or subject member is
 * declared here.
 */
using Framework.Definitions.PrivoraBill;
using System.Runtime.Serialization;

namespace Common.Message.PrivoraBillMessages
{
    [DataContract]
    public class SendEmailReq : PrivoraBillRequestBase
    {
        /// <summary>
        /// email body
        /// </summary>
        [DataMember]
        public string EmailBody { get; set; }
    }
}
