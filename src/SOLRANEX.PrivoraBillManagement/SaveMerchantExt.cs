/*
 * Exposes the generic merchant save operation closed over the PrivoraBill save request and
 * response types.
 */
using Common.Message.PrivoraBillMessages;
using Common.Definitions;
using Common.Exceptions;
using Common.Constants;
using Common.DbPropertyLayer;
using Framework.Core;
using Framework.Definitions;
using Framework.Manager;
using Newtonsoft.Json;
using SOLRANEX.DBHelper;
using SOLRANEX.Security;
using Common.Message.MerchantMessages;
using Framework.Message;
using SOLRANEX.Utilities;

namespace SOLRANEX.PrivoraBillManagement
{
    /// <summary>
    /// The type names are fully qualified because Common.Message.MerchantMessages, which is also
    /// imported, has its own SaveMerchantReq.
    /// </summary>
    public class SaveMerchant : SaveMerchant<Common.Message.PrivoraBillMessages.SaveMerchantReq, Common.Message.PrivoraBillMessages.SaveMerchantRes>
    {

    }


}
