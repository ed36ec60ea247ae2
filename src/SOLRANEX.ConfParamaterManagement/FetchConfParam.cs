/*
 * Loads one configuration parameter, either by database Id or by key, and masks its value when it
 * is stored encrypted. Validation runs first and needs at least one lookup value. Execute then
 * prefers the Id and uses the key only when the Id is not positive.
 */
using Common.Constants;
using Common.DbPropertyLayer;
using Common.Message.ConfParamaterMessages;
using Framework.Core;
using Framework.Definitions;
using Common.Exceptions;
using SOLRANEX.DBHelper;

namespace SOLRANEX.ConfParamaterManagement
{
    public class FetchConfParam : FetchConfParam<FetchConfParamReq, FetchConfParamRes>
    {

    }
    public class FetchConfParam<T, R> : TransformOperationBase<T, R>
        where T : FetchConfParamReq, new()
        where R : FetchConfParamRes, new()
    {
        protected override void ValidateRequest(T requestParameter)
        {
            // The request is rejected only when both values are missing, so a negative Id that
            // comes with a key still passes and falls through to the key lookup.
            if (requestParameter.Id == 0 && string.IsNullOrWhiteSpace(requestParameter.ParamKey))
            {
                throw new SOLRANEXSystemException(BusinessExceptionConstants.InvalidRequest);
            }
        }

        protected override void Execute(T requestParameter, R responseParameter)
        {
            if (requestParameter.Id > 0)
            {
				responseParameter.ConfParam = ConfParamDBHelper.GetConfParameter(requestParameter.Id);
				if (responseParameter.ConfParam != null && responseParameter.ConfParam.IsEncrypted)
					responseParameter.ConfParam.ParamValue = MaskData.DefaultMask;

				responseParameter.Success = SuccessEnum.Successful;
            }
            else if (!string.IsNullOrWhiteSpace(requestParameter.ParamKey))
            {
                // The key lookup passes 0 as the bank Id, so it searches with bank 0 instead of a
                // bank taken from the request.
                responseParameter.ConfParam = ConfParamDBHelper.GetConfParameterByParamKey(0, requestParameter.ParamKey);
                if (responseParameter.ConfParam != null && responseParameter.ConfParam.IsEncrypted)
                    responseParameter.ConfParam.ParamValue = MaskData.DefaultMask;
                responseParameter.Success = SuccessEnum.Successful;
            }
        }
    }
}
