/*
 * Response for authentication validation, adding reference, consumer-authentication, id, status,
 * time and an embedded transaction summary to the CyberSourceRes base fields.
 */
using System.Runtime.Serialization;

namespace Common.Message.IntegrationMessages.CyberSource
{
    [DataContract]
    public class ValidateAuthenticationRes : CyberSourceRes
    {
        [DataMember(EmitDefaultValue = false)]
        public ClientReferenceInformation clientReferenceInformation { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public ConsumerAuthenticationInformation consumerAuthenticationInformation { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string id { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string status { get; set; }

        /// <summary>
        /// A string here, so the time text is kept unparsed and stays null when absent.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public string submitTimeUtc { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public EmbeddedTransactionSummary _embedded { get; set; }
    }
}
