/*
 * Binds the bulk R2P validation to its concrete request and response messages.
 */
using Common.Message.MerchantMessages;

namespace SOLRANEX.MerchantManagement
{
    public class ValidateBulkR2P : ValidateBulkR2P<ValidateBulkR2PReq, ValidateBulkR2PRes>
    {
        public ValidateBulkR2P()
            : base()
        {
        }
    }
}
