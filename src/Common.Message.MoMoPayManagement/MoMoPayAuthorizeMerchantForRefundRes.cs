/*
 * Authorization result. Its flag is spelled Sucess, and callers must use that exact member name.
 */
using Framework.Definitions;

namespace Common.Message.MoMoPayManagement
{
    public class MoMoPayAuthorizeMerchantForRefundRes : ResponseBase
    {
        public bool Sucess { get; set; }
        public string Message { get; set; }
        public string ReferenceId { get; set; }
    }
}
