/*
 * Response contract returning a list of ApplicationVersion entities; the list is null unless the
 * sender assigns it.
 */
using Common.DbPropertyLayer;
using Framework.Definitions.Transform;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Common.Message.AppVersionMessages
{
    [DataContract]
    public class FetchAllAppVersionRes : TransformResponseBase
    {
        [DataMember]
        public List<ApplicationVersion> AppVersions { get; set; }
    }
}
