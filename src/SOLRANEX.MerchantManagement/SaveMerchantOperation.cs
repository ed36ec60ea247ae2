/*
 * Closes SaveMerchant over the SaveMerchantReq and SaveMerchantRes message types.
 */
using Common.Message.MerchantMessages;

namespace SOLRANEX.MerchantManagement
{
    public class SaveMerchant : SaveMerchant<SaveMerchantReq, SaveMerchantRes>
    {
    }
}
