/*
 * Handles merchant registration through the external PrivoraBill base, so its message types must
 * derive from the Ext request and response bases.
 */
using Common.Message.PrivoraBillMessages;
using SOLRANEX.PrivoraBillManagement;
using SOLRANEX.Services.Interfaces.PrivoraBill;

namespace SOLRANEX.Services.PrivoraBill
{
    public class MerchantRegisterService : PrivoraBillExtServiceBase, IMerchantRegister
    {
        public RegisterMerchantRes RegisterMerchant(RegisterMerchantReq request)
        {
            return ExecuteOperation<RegisterMerchant, RegisterMerchantReq, RegisterMerchantRes>(request);
        }

    }
}
