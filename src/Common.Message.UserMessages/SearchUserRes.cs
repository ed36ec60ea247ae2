/*
 * Returns one list of SearchUser rows, plus a TotalCount held apart from the list's length.
 */
using Common.DbPropertyLayer;
using Framework.Definitions.Transform;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Common.Message.UserMessages
{
    [DataContract]
    public class SearchUserRes : TransformResponseBase
    {
        [DataMember]
        public List<SearchUser> Users { get; set; }

        [DataMember]
        public int TotalCount { get; set; }
    }
}
