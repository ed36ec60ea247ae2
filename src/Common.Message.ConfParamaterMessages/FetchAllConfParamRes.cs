/*
 * Returns the fetched ConfParameter records in one list and, unlike SearchConfParamRes, carries no
 * total count.
 */
using Common.DbPropertyLayer;
using Framework.Definitions.Transform;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Common.Message.ConfParamaterMessages
{
    [DataContract]
    public class FetchAllConfParamRes : TransformResponseBase
    {
        [DataMember]
        public List<ConfParameter> ConfParameters { get; set; }
    }
}
