/*
 * Returns every configuration parameter from the database, with the value of each encrypted one
 * replaced by the default mask, and then marks the call successful. The generic class holds the
 * logic, and the non-generic class binds it to the standard request and response types.
 */
using Common.Constants;
using Common.Message.ConfParamaterMessages;
using Framework.Core;
using Framework.Definitions;
using Common.Exceptions;
using SOLRANEX.DBHelper;
using System.Linq;

namespace SOLRANEX.ConfParamaterManagement
{
    public class FetchAllConfParam : FetchAllConfParam<FetchAllConfParamReq, FetchAllConfParamRes>
    {

    }

    public class FetchAllConfParam<T, R> : TransformOperationBase<T, R>
        where T : FetchAllConfParamReq, new()
        where R : FetchAllConfParamRes, new()
    {
        protected override void Execute(T requestParameter, R responseParameter)
        {
            responseParameter.ConfParameters = ConfParamDBHelper.GetAllConfParameters();
			if (responseParameter.ConfParameters != null && responseParameter.ConfParameters.Any())
			{
				foreach(var param in responseParameter.ConfParameters)
				{
					if (param.IsEncrypted)
						param.ParamValue = MaskData.DefaultMask;
				}
			}

			responseParameter.Success = SuccessEnum.Successful;
        }
    }
}
