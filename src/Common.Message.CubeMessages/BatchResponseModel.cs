/*
 * Response contract for a batch upload step; the DataMember names set the wire keys, so
 * ResponseCode travels as "Code" and NextChunkSequnce as "NextChunk".
 */
using Framework.Definitions.Cube;
using System.Runtime.Serialization;

namespace Common.Message.CubeMessages
{
    [DataContract(Name = "BatchResponseModel")]
    public class BatchResponseModel : CubeResponseBase
    {
        [DataMember(Name = "Code")]
        public int ResponseCode { get; set; }
        [DataMember(Name = "NextChunk")]
        public int NextChunkSequnce { get; set; }
        [DataMember(Name = "Message")]
        public string Message { get; set; }
        [DataMember(Name = "LastStan")]
        public int LastStan { get; set; }
    }
}
