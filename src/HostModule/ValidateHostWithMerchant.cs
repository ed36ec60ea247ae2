using Common.Message.HostMessages;
using Framework.Core;
using SOLRANEX.DBHelper;

namespace HostModule
{
    /// <summary>
    /// This is a SOLRANEX implementation class for Validate Host With Merchant
    /// </summary>
    public class ValidateHostWithMerchant : ValidateHostWithMerchant<ValidateHostWithMerchantReq, ValidateHostWithMerchantRes>
    { }

    /// <summary>
    /// This is a SOLRANEX implementation class for Validate Host With Merchant
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <typeparam name="R"></typeparam>
    public class ValidateHostWithMerchant<T, R> : TransformOperationBase<T, R>
        where T : ValidateHostWithMerchantReq, new()
        where R : ValidateHostWithMerchantRes, new()
    {
        protected override void Execute(T requestParameter, R responseParameter)
        {
            // The whole request is handed to the helper to run the check. Unlike the fetch
            // operations, this one leaves Success unset.
            responseParameter.isAttachedToMerchant = HostsDBHelper.ValidateHostWithMerchant(requestParameter);
        }     
    }
}
