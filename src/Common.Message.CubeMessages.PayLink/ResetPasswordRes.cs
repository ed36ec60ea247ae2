/*
 * Reset reply that holds only Success and Message; because the class is a DataContract, both are
 * serialized as DataMembers.
 */
using Framework.Definitions.Cube;
using Newtonsoft.Json;
using System.Runtime.Serialization;
using Common.Constants;

namespace Common.Message.CubeMessages.PayLink
{
    [DataContract]
    public class ResetPasswordRes : CubeResponseBase
    {
        [DataMember]
        public bool Success { get; set; }

        [DataMember]
        public string Message { get; set; }
    }
}
