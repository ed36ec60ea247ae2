/*
 * Returns lookup data for one entity type, narrowed by bank, merchant, branch, location, terminal
 * type, inventory flag, support channel and language. All of these are taken from the request and
 * handed unchanged to the lookup helper, and the response is marked successful whatever the helper
 * returns.
 */
using SOLRANEX.DBHelper;
using Common.DbPropertyLayer;
using Framework.Core;
using Framework.Definitions;
using Common.Message.PrivoraBillMessages;

namespace SOLRANEX.PrivoraBillManagement
{

    public class FetchLookup : FetchLookup<FetchLookupReq, FetchLookupRes>
    {

    }

    public class FetchLookup<T, R> : PrivoraBillOperationBase<T, R>
        where T : FetchLookupReq, new()
        where R : FetchLookupRes, new()
    {

        #region Protected Methods

        protected override void Execute(T requestParameter, R responseParameter)
        {
            responseParameter.Lookup = LookupDBHelper.GetLookup(requestParameter.Entity, requestParameter.BankId, requestParameter.MerchantRefId, requestParameter.MerchantBranchId, requestParameter.CountryId, requestParameter.StateId, requestParameter.TerminalTypeId, requestParameter.InvetoryAllowed, requestParameter.SupportChannel, requestParameter.Language);
            responseParameter.Success = SuccessEnum.Success;
        }
        #endregion
    }
}
