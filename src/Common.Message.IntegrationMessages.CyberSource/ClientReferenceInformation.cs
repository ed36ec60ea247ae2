/*
 * Reference block used by most request and response types here, carrying a code, transaction id,
 * comments, a capture string and partner details; null values are omitted.
 */
using System.Runtime.Serialization;

namespace Common.Message.IntegrationMessages.CyberSource
{
    [DataContract]
    public class ClientReferenceInformation
    {
        [DataMember(EmitDefaultValue = false)]
        public string code { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string transactionId { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string comments { get; set; }

        /// <summary>
        /// This capture is a string, unlike the bool in ProcessingInformation, so it is dropped
        /// only when null, never because of a false value.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public string capture { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public Partner partner { get; set; }
    }
}
