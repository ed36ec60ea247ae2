/*
 * Returns the terminals assigned to a merchant, filtered by the request's merchant reference,
 * terminal type and branch, by passing those three values straight to the database helper and
 * marking the response successful.
 */
using System.Net.Mail;
using Common.Message.PrivoraBillMessages;
using Common.Constants;
using Common.Exceptions;
using Common.DbPropertyLayer;
using Framework.Core;
using Framework.Manager;
using Newtonsoft.Json;
using Framework.Definitions;
using SOLRANEX.DBHelper;
using SOLRANEX.Security;


namespace SOLRANEX.PrivoraBillManagement
{
    public class FetchAssignedMerchantTerminals : FetchAssignedMerchantTerminals<FetchAssignedMerchantTerminalReq, FetchAssignedMerchantTerminalRes>
    {

    }
    public class FetchAssignedMerchantTerminals<T, R> : PrivoraBillOperationBase<T, R>
        where T : FetchAssignedMerchantTerminalReq, new()
        where R : FetchAssignedMerchantTerminalRes, new()
    {
        #region Protected Methods

        protected override void Execute(T requestParameter, R responseParameter)
        {
            // The inputs are not checked here; whatever the helper returns, including an empty
            // result, goes back as is, and the call still reports success.
            responseParameter.MerchantTerminals = MerchantDBHelper.GetAssignedMerchantTerminals(requestParameter.MerchantRefId, requestParameter.TerminalType, requestParameter.MerchantBranchId);
            responseParameter.Success = SuccessEnum.Success;
        }
        #endregion
    }
}
