/*
 * Returns the child merchant ids and the child aggregator ids for the caller's own merchant.
 */
using Common.Message.MerchantMessages;
using Framework.Core;
using Framework.Definitions;
using System;
using SOLRANEX.DBHelper;

namespace SOLRANEX.MerchantManagement
{
    public class FetchChildMerchant : FetchChildMerchant<FetchMerchantReq, FetchChildMerchantRes>
    {

    }

    public class FetchChildMerchant<T, R> : TransformOperationBase<T, R> where T : FetchMerchantReq, new() where R : FetchChildMerchantRes, new()
    {
        protected override void Execute(T requestParameter, R responseParameter)
        {
            
            // Both lookups use profile.MerchantRefId rather than the request, so the request's
            // fields are ignored; .Value throws InvalidOperationException when the profile has no
            // merchant.
            responseParameter.ChildMerchant = MerchantDBHelper.GetChildMerchantIds(Convert.ToDecimal(profile.MerchantRefId.Value));
            responseParameter.AggMerchant= MerchantDBHelper.GetChildMerchantAggregatorIds(profile.MerchantRefId.Value);
            responseParameter.Success = SuccessEnum.NoError;
        }
    }
}
