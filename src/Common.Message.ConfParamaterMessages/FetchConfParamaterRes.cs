/*
 * Returns a single ConfParameter record in ConfParam, alongside the TransformResponseBase members.
 */
using Common.DbPropertyLayer;
using Framework.Definitions.Transform;
using System.Runtime.Serialization;

namespace Common.Message.ConfParamaterMessages
{
    [DataContract]
    public class FetchConfParamRes : TransformResponseBase
    {
        [DataMember]
        public ConfParameter ConfParam { get; set; }
    }
}
