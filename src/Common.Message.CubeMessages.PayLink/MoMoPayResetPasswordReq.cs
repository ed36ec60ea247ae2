/*
 * Password reset request that carries the mobile number, Environment, FBToken and CallBackURL
 * strings, each serialized as a DataMember on CubeRequestBase.
 */
#region Dependencies
using Framework.Definitions.Cube;
using System.Runtime.Serialization;

#endregion Dependencies

namespace Common.Message.CubeMessages.PayLink
{
    [DataContract]
    public class MoMoPayResetPasswordReq : CubeRequestBase
    {
        [DataMember]
        public string MobileNumber { get; set; }

        [DataMember]
        public string Environment { get; set; }

        [DataMember]
        public string FBToken { get; set; }

        [DataMember]
        public string CallBackURL { get; set; }
    }
}
