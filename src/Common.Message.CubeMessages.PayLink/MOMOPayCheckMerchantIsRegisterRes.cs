/*
 * Reply with the IsRegister and Success flags and a Message. Unlike its request, this class has no
 * DataContract or DataMember attributes.
 */
using Framework.Definitions.Cube;
using Newtonsoft.Json;
using Common.Constants;
using Common.Message.IntegrationMessages.MOMOPay;

namespace Common.Message.CubeMessages.PayLink
{
    public class MOMOPayCheckMerchantIsRegisterRes : CubeResponseBase
    {
        public bool IsRegister { get; set; }

        public bool Success { get; set; }

        public string Message { get; set; }
    }
}
