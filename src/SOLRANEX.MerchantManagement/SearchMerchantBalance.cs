/*
 * Returns the balances held for one merchant, together with their count.
 */
using Common.DbPropertyLayer;
using Common.Message.MerchantMessages;
using Framework.Core;
using Framework.Definitions;
using System.Collections.Generic;
using System.Linq;
using SOLRANEX.DBHelper;

namespace SOLRANEX.MerchantManagement
{
    public class SearchMerchantBalance : SearchMerchantBalance<SearchMerchantBalanceReq, SearchMerchantBalanceRes> { }
    public class SearchMerchantBalance<T, R> : TransformOperationBase<T, R> where T : SearchMerchantBalanceReq, new() where R : SearchMerchantBalanceRes, new()
    {
        protected override void Execute(T requestParameter, R responseParameter)
        {
            // A MerchantRefId of 0 or less skips the query and returns an empty list, so
            // TotalCount is 0 and the response still reports NoError.
            if (requestParameter.MerchantRefId > 0)
                responseParameter.MerchantBalances = ShadowBalanceDBHelper.GetMerchantBalance(requestParameter.MerchantRefId);
            else
                responseParameter.MerchantBalances = new List<MerchantBalance>();
            // Here TotalCount is simply the number of rows returned.
            responseParameter.TotalCount = responseParameter.MerchantBalances.Count();
            responseParameter.Success = SuccessEnum.NoError;
        }
    }
}
