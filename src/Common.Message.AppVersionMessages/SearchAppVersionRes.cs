/*
 * Search response returning one page of SearchAppVersion rows with a TotalCount int; nothing in
 * the type ties that count to the list's length.
 */
using Common.DbPropertyLayer;
using Framework.Definitions.Transform;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Common.Message.AppVersionMessages
{
    [DataContract]
    public class SearchAppVersionRes : TransformResponseBase
    {
        [DataMember]
        public List<SearchAppVersion> AppVersions { get; set; }
        [DataMember]
        public int TotalCount { get; set; }      
    }
}
