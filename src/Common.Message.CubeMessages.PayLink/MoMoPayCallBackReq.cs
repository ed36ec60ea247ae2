/*
 * Callback body with a single lower-case externalId; it derives from no request base class.
 */
#region Dependencies
using System.Runtime.Serialization;

#endregion Dependencies

namespace Common.Message.CubeMessages.PayLink {
    [DataContract]
    public class MoMoPayCallBackReq {
        [DataMember]
        public string externalId { get; set; }
    }
}
