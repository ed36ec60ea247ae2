/*
 * Password reset request that carries the mobile number, the Password and ClearPassword strings,
 * and a ReferenceNumber of the same type that MoMoPayResetPasswordRes returns.
 */
#region Dependencies
using Framework.Definitions.Cube;
using System.Runtime.Serialization;

#endregion Dependencies

namespace Common.Message.CubeMessages.PayLink
{
    [DataContract]
    public class MoMoPayDoResetPasswordReq : CubeRequestBase
    {
        [DataMember]
        public string MobileNumber { get; set; }

        [DataMember]
        public string Password { get; set; }

        [DataMember]
        public string ReferenceNumber { get; set; }

        [DataMember]
        public string ClearPassword { get; set; }
    }
}
