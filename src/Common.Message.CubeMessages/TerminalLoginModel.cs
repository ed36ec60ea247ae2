/*
 * A terminal login request under the contract name loginModel, sending a node id, password,
 * version strings and two ints. LoginTrials travels as trial, and both ints are written as 0 when
 * unset.
 */
using Framework.Definitions.Cube;
using System.Runtime.Serialization;

namespace Common.Message.CubeMessages
{
    [DataContract(Name = "loginModel")]
    public class TerminalLoginModel : CubeRequestBase
    {
        [DataMember(Name = "NID")]
        public string nodeID { get; set; }
        [DataMember(Name = "Pass")]
        public string Password { get; set; }
        [DataMember(Name = "AppVer")]
        public string ApplicationVer { get; set; }
        [DataMember(Name = "ConfigVer")]
        public string ConfigVer { get; set; }

        [DataMember(Name = "trial")]
        public int LoginTrials { get; set; }

        [DataMember(Name = "UserId")]
        public int UserId { get; set; }
    }
}
