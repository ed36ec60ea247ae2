/*
 * Registration reply that returns an auth token, the Success flag and Message, and the role and
 * name as strings. Unlike AccountLoginRes, it carries no merchant or terminal ids.
 */
using Framework.Definitions.Cube;
using Newtonsoft.Json;
using System.Runtime.Serialization;
using Common.Constants;

namespace Common.Message.CubeMessages.PayLink
{
    [DataContract]
    public class AccountRegisterRes : CubeResponseBase
    {
        [DataMember]
        public string AuthToken { get; set; }

        [DataMember]
        public string Message { get; set; }

        [DataMember]
        public bool Success { get; set; }

        [DataMember]
        public string Role { get; set; }

        [DataMember]
        public string Name { get; set; }


    }
}
