/*
 * Response shape carrying reference, id, payment, risk, status, time and error sections on top of
 * the CyberSourceRes base fields.
 */
using System;
using System.Runtime.Serialization;

namespace Common.Message.IntegrationMessages.CyberSource
{
    [DataContract]
    public class DMRes : CyberSourceRes
    {
        [DataMember(EmitDefaultValue = false)]
        public ClientReferenceInformation clientReferenceInformation { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string id { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public PaymentInformation paymentInformation { get; set; }

        /// <summary>
        /// Among these message types, only this response carries riskInformation.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public RiskInformation riskInformation { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string status { get; set; }

        /// <summary>
        /// Missing from the payload, this stays DateTime.MinValue, which these attributes treat as
        /// a default and skip on output.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public DateTime submitTimeUtc { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public ErrorInformation errorInformation { get; set; }
    }
}
