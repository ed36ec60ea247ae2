/*
 * Loads the merchants and the merchant MDR data tied to the aggregator named by the request's
 * MerchantRefId, fills both lists on the response and marks it NoError.
 */
using Common.Message.MerchantMessages;
using Framework.Core;
using Common.DbPropertyLayer;
using Common.Exceptions;
using Common.Constants;
using Framework.Definitions;
using SOLRANEX.DBHelper;

namespace SOLRANEX.MerchantManagement
{
    public class FetchAllMerchantByAggregatorId : FetchAllMerchantByAggregatorId<FetchMerchantReq, FetchAllMerchantRes>
    {

    }

    public class FetchAllMerchantByAggregatorId<T, R> : TransformOperationBase<T, R> where T : FetchMerchantReq, new() where R : FetchAllMerchantRes, new()
    {
        protected override void Execute(T requestParameter, R responseParameter)
        {
            // The same MerchantRefId keys both lookups; the first call receives it cast to
            // decimal, the second as it stands.
            responseParameter.Merchants = MerchantDBHelper.GetMerchantByAggregatorId((decimal)requestParameter.MerchantRefId);
           responseParameter.MerchantMDRListData = MerchantMDRDBHelper.GetMerchantMDRByAggregatorId(requestParameter.MerchantRefId);
            responseParameter.Success = SuccessEnum.NoError;

        }
    }
}
