/*
 * Result of an enrollment check, derived from CyberSourceRes so the base's raw response, URL and
 * status-code fields sit beside the reference, authentication, error, id, status and time members
 * read from the payload.
 */
using System;
using System.Runtime.Serialization;

namespace Common.Message.IntegrationMessages.CyberSource
{
    [DataContract]
    public class CheckEnrollmentRes : CyberSourceRes
    {
        [DataMember(EmitDefaultValue = false)]
        public ClientReferenceInformation clientReferenceInformation { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public ConsumerAuthenticationInformation consumerAuthenticationInformation { get; set; }

        /// <summary>
        /// Stays null when the incoming payload has no errorInformation object, so check it before
        /// reading error details.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public ErrorInformation errorInformation { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string id { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string status { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public DateTime submitTimeUtc { get; set; }

    }

}
