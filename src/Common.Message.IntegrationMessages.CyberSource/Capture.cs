/*
 * Describes an embedded capture as a status string plus a link block, where CaptureLink holds only
 * a self link; null members are left out when serialized.
 */
using System.Runtime.Serialization;

namespace Common.Message.IntegrationMessages.CyberSource
{
    [DataContract]
    public class Capture
    {
        [DataMember(EmitDefaultValue = false)]
        public string status { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public CaptureLink _links { get; set; }
    }

    [DataContract]
    public class CaptureLink
    {
        [DataMember(EmitDefaultValue = false)]
        public LinkData self { get; set; }
    }

}
