/*
 * Wrapper for a response's _embedded object, holding one optional Capture entry.
 */
using System.Runtime.Serialization;

namespace Common.Message.IntegrationMessages.CyberSource
{
    [DataContract]
    public class Embedded
    {
        [DataMember(EmitDefaultValue = false)]
        public Capture capture { get; set; }
    }
}
