/*
 * Declares a WCF contract with a single RegisterMerchant operation, which takes
 * RegisterMerchantReq and returns RegisterMerchantRes.
 */
using System.ServiceModel;
using Common.Message.PrivoraBillMessages;

namespace SOLRANEX.Services.Interfaces.PrivoraBill
{
    [ServiceContract]
    public interface IMerchantRegister
    {
        [OperationContract]
        RegisterMerchantRes RegisterMerchant(RegisterMerchantReq request);
    }
}
