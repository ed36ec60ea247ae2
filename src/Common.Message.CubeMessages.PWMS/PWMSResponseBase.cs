/*
 * Adds Message and Success to CubeResponseBase for the PWMS replies. Success is a string here,
 * whereas the PayLink replies use a bool.
 */
using Framework.Definitions.Cube;
using System.Runtime.Serialization;
using Common.Constants;

namespace Common.Message.CubeMessages.PWMS
{
    [DataContract]
    public class PWMSResponseBase : CubeResponseBase
    {
        [DataMember]
        public string Message { get; set; }
        [DataMember]
        public string Success { get; set; }
    }
}
