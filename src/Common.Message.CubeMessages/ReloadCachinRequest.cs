/*
 * Request contract with two boolean reload selectors, both false by default, so an empty request
 * selects neither.
 */
using Framework.Definitions;
using Framework.Definitions.Transform;
using System.Runtime.Serialization;

namespace Common.Message.CubeMessages
{
    [DataContract]
    public class ReloadCachinRequest : TransformRequestBase
    {
        [DataMember]
        public bool LoadMWServer { get; set; }

        [DataMember]
        public bool LoadConfParam { get; set; }

    }
}
