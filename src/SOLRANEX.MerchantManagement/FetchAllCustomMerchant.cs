/*
 * Returns every merchant that GetAllCustomMerchants yields, with no filtering by the request, and
 * marks the response NoError.
 */
using Common.DbPropertyLayer;
using Common.Exceptions;
using Common.Message.MerchantMessages;
using Framework.Core;
using Framework.Definitions;
using Framework.Manager;
using SOLRANEX.DBHelper;

namespace SOLRANEX.MerchantManagement
{
    public class FetchAllCustomMerchant : FetchAllCustomMerchant<FetchAllMerchantReq, FetchAllCustomMerchantRes>
    {

    }

    public class FetchAllCustomMerchant<T, R> : TransformOperationBase<T, R> where T : FetchAllMerchantReq, new() where R : FetchAllCustomMerchantRes, new()
    {
      
        protected override void Execute(T requestParameter, R responseParameter)
        {
            // No field of the request is read; the false argument is passed as it stands.
            responseParameter.Merchants = MerchantDBHelper.GetAllCustomMerchants(false);
            responseParameter.Success = SuccessEnum.NoError;
        }
    }
}
