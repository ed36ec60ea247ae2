/*
 * Data-contract base giving every ThreeDS request here a SecureHash member.
 */
using System.Runtime.Serialization;

namespace Common.Message.IntegrationMessages.ThreeDSServer
{
    [DataContract]
    public class ThreeDSServerIntegrationRequestBase
    {
        [DataMember]
        public string SecureHash { get; set; }
    }
}
