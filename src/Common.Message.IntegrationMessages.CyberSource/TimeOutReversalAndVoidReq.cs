/*
 * Declares four types: a reversal body with reference and reversal sections, a void body with only
 * the reference block, and two response types with no members. The two request bodies serialize
 * through CyberSourceReq.ToString.
 */
using System.Runtime.Serialization;

namespace Common.Message.IntegrationMessages.CyberSource
{
    [DataContract]
    public class TimeOutReversalReq : CyberSourceReq
    {
        [DataMember(EmitDefaultValue = false)]
        public ClientReferenceInformation clientReferenceInformation { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public ReversalInformation reversalInformation { get; set; }

    }

    [DataContract]
    public class TimeOutVoidReq : CyberSourceReq
    {
        [DataMember(EmitDefaultValue = false)]
        public ClientReferenceInformation clientReferenceInformation { get; set; }
    }

    [DataContract]
    public class TimeOutReversalRes
    {

    }

    [DataContract]
    public class TimeOutVoidRes
    {

    }

}
