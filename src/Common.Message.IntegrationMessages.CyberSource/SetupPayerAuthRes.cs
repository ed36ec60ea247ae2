using System.Runtime.Serialization;

namespace Common.Message.IntegrationMessages.CyberSource
{
    /// <summary>The CyberSource answer to a payer authentication setup (3-D Secure 2 device data collection).</summary>
    [DataContract]
    public class SetupPayerAuthRes : CyberSourceRes
    {
        /// <summary>
        /// Each member is opt-in under DataContract, and EmitDefaultValue false drops nulls, so an
        /// absent field stays absent when written out again.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public string id { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string status { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public ConsumerAuthenticationInformation consumerAuthenticationInformation { get; set; }
    }
}
