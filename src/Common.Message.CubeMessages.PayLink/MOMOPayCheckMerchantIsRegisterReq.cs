/*
 * Registration check request that holds only a mobile number string, on CubeRequestBase.
 */
#region Dependencies
using Framework.Definitions.Cube;
using System.Runtime.Serialization;

#endregion Dependencies

namespace Common.Message.CubeMessages.PayLink
{
    [DataContract]
    public class MOMOPayCheckMerchantIsRegisterReq : CubeRequestBase
    {
        [DataMember]
        public string MobileNumber { get; set; }
    }
}
