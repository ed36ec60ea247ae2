/*
 * A signature reply whose code and message use the same wire names, Code and Message, as
 * TerminalLoginResponse.
 */
using Framework.Definitions;
using Framework.Definitions.Cube;
using System.Runtime.Serialization;

namespace Common.Message.CubeMessages
{
    [DataContract(Name = "SignatureResponseModel")]
    public class SignatureResponseModel : CubeResponseBase
    {
        [DataMember(Name = "Code")]
        public string ResponseCode { get; set; }

        [DataMember(Name = "Message")]
        public string Message { get; set; }
    }
}
