/*
 * Response data contract that adds a success flag, a response code and a message to ResponseBase,
 * all serialized as data members.
 */
using System.Runtime.Serialization;

namespace Framework.Definitions.BrainTree
{
    [DataContract]
    public class BrainTreeResponseBase: ResponseBase
    {
        [DataMember]
        public bool Success { get; set; }
        [DataMember]
        public string ResponseCode { get; set; }
        [DataMember]
        public string Message { get; set; }
    }
}
