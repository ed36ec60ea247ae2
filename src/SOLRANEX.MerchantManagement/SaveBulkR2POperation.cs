/*
 * Fixes the generic SaveBulkR2P operation to the SaveBulkR2PReq and SaveBulkR2PRes message types.
 */
using Common.DbPropertyLayer;
using Common.DbPropertyLayer.Procedures;
using Common.Message.MerchantMessages;
using Framework.Core;
using Framework.Definitions;
using Framework.Manager;
using SOLRANEX.DBHelper;

namespace SOLRANEX.MerchantManagement
{
    public class SaveBulkR2P : SaveBulkR2P<SaveBulkR2PReq, SaveBulkR2PRes>
    {
    }
}
