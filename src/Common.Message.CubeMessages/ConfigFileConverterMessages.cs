/*
 * Data contracts for a config conversion call: a URL goes in, and JSON text, a message and an
 * action code come back.
 */
using Framework.Definitions.Cube;
using System.Runtime.Serialization;

namespace Common.Message.CubeMessages
{
    [DataContract]
    public class ConfigFileConverterReq : CubeRequestBase
    {
        /// <summary>
        /// This member is required and its default is not emitted, so DataContractSerializer throws
        /// when writing a null value and when reading a message that lacks the element.
        /// </summary>
        [DataMember(IsRequired = true, EmitDefaultValue = false)]
        public string ConfigXmlUrl { get; set; }
    }

    [DataContract]
    public class ConfigFileConverterRes : CubeResponseBase
    {
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string JsonResponse { get; set; }
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string Message { get; set; }
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string ActionCode { get; set; }
    }
}
