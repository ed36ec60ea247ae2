/*
 * Login reply that combines the outcome (Success and Message) with the auth token, role, name, and
 * merchant and terminal ids, all in one message.
 */
using Framework.Definitions.Cube;
using System.Runtime.Serialization;
using Common.Constants;

namespace Common.Message.CubeMessages.PayLink
{
    [DataContract]
    public class AccountLoginRes : CubeResponseBase
    {
        [DataMember]
        public string Message { get; set; }

        /// <summary>
        /// Success is a bool, so a reply that omits it deserializes as false.
        /// </summary>
        [DataMember]
        public bool Success { get; set; }

        [DataMember]
        public string AuthToken { get; set; }

        [DataMember]
        public string Role { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string MerchantId { get; set; }

        [DataMember]
        public string TerminalId { get; set; }
    }
}
