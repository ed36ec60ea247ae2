/*
 * Link set attached to responses, with self, reversal and capture entries as LinkData; any link
 * absent from the payload stays null.
 */
using System.Runtime.Serialization;

namespace Common.Message.IntegrationMessages.CyberSource
{
    [DataContract]
    public class Links
    {
        [DataMember(EmitDefaultValue = false)]
        public LinkData self { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public LinkData reversal { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public LinkData capture { get; set; }
    }
}
