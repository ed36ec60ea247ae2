/*
 * Response contract for a batch status query: Status is always written, while the MW fields and
 * BatchID are left out of output when null and may be missing on input.
 */
using Framework.Definitions;
using Framework.Definitions.Cube;
using System.Runtime.Serialization;

namespace Common.Message.CubeMessages
{
    [DataContract]

    public class CheckBatchStatusRes : CubeResponseBase
    {
        [DataMember]
        public string Status { get; set; }
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string MWActionCode { get; set; }
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string MWMessage { get; set; }
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string BatchID { get; set; }
    }



}
