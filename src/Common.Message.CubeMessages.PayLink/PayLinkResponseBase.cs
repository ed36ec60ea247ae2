/*
 * Common response members for PayLink messages: a message, a success flag, and string transaction
 * and reference IDs that every derived response inherits.
 */
using Framework.Definitions;
using System.Runtime.Serialization;

namespace Common.Message.CubeMessages.PayLink
{
    [DataContract]
    public class PayLinkResponseBase : ResponseBase
    {
        [DataMember]
        public string Message { get; set; }

        [DataMember]
        public bool Success { get; set; }

        /// <summary>
        /// A string, so derived responses that need a numeric ID, such as GenerateQRRes, declare a
        /// separate member.
        /// </summary>
        [DataMember]
        public string TransactionId { get; set; }

        [DataMember]
        public string ReferenceId { get; set; }
    }
}
