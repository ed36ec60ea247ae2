/*
 * Returns one UserProfile together with the integer ids of the approval modules in that user's
 * access list.
 */
using Common.DbPropertyLayer;
using Framework.Definitions.Transform;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Common.Message.UserMessages
{
    [DataContract]
    public class FetchUserRes : TransformResponseBase
    {
        [DataMember]
        public UserProfile User { get; set; }

        [DataMember]
        public List<int> ApprovalModuleAccessList { get; set; }
    }
}
