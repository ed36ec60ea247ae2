using System;
using System.Collections.Generic;
using Common.Exceptions;
using Framework.Definitions;
using Framework.Definitions.Transform;

namespace Framework.Core
{
    /// <summary>
    /// Base of the portal operations.
    /// </summary>
    public abstract class TransformOperationBase<T, R> : SOLRANEXOperationBase<T, R>
        where T : TransformRequestBase, new()
        where R : TransformResponseBase, new()
    {
        protected override bool HandleException(Exception ex, T requestParameter, R responseParameter)
        {
            responseParameter.Errors = new List<string>();
            if (ex is SOLRANEXNotAuthorizedException)
                responseParameter.Success = SuccessEnum.NotAuthorized;
            else if (ex is SOLRANEXBusinessException)
                responseParameter.Success = SuccessEnum.BusinessError;
            else if (ex is SOLRANEXException)
                responseParameter.Success = SuccessEnum.SystemException;
            else
                responseParameter.Success = SuccessEnum.SystemError;
            responseParameter.Errors.Add(ex.Message);
            return true;
        }
    }
}
