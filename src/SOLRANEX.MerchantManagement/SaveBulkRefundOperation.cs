/*
 * Binds the generic bulk refund save operation to the SaveBulkRefundReq and SaveBulkRefundRes
 * messages.
 */
namespace SOLRANEX.MerchantManagement
{
    public class SaveBulkRefund : SaveBulkRefund<Common.Message.MerchantMessages.SaveBulkRefundReq, Common.Message.MerchantMessages.SaveBulkRefundRes>
    {
    }
}
