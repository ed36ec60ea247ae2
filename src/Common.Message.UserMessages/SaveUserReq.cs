/*
 * Saves a whole UserProfile, along with optional password strings and the user's approval module
 * list.
 */
using Common.DbPropertyLayer;
using Framework.Definitions.Transform;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Common.Message.UserMessages
{
    [DataContract]
    public class SaveUserReq : TransformRequestBase
    {
        [DataMember]
        public UserProfile User { get; set; }

        [DataMember]
        public string Password { get; set; }

        [DataMember]
        public string ConfirmPassword { get; set; }

        /// <summary>
        /// The three password strings travel beside the profile, not inside it.
        /// </summary>
        [DataMember]
        public string OldPassword { get; set; }

        [DataMember]
        public List<int> ApprovalModuleAccessList { get; set; }
    }
}
