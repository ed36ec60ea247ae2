/*
 * Returns Success and Message, plus the merchant data as an oauth2V1UserinfoRes object from the
 * MOMOPay integration messages.
 */
using Framework.Definitions.Cube;
using Newtonsoft.Json;
using Common.Constants;
using Common.Message.IntegrationMessages.MOMOPay;

namespace Common.Message.CubeMessages.PayLink
{
    public class MoMoPayGetMerchantInfoRes : CubeResponseBase
    {
        public string Message { get; set; }

        public bool Success { get; set; }

        public oauth2V1UserinfoRes MerchantData { get; set; }
    }
}
