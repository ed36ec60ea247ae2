using System;
using Framework.Definitions;
using Framework.Interfaces;

namespace Framework.Core
{
    /// <summary>
    /// Root of every operation: runs ValidateRequest, BeforeExecute, Execute and AfterExecute on a new response.
    /// </summary>
    public abstract class SOLRANEXOperationBase<T, R> : IOperationsBase<T, R>
        where T : RequestBase, new()
        where R : ResponseBase, new()
    {
        public virtual R ExecuteOperation(T requestParameter)
        {
            R responseParameter = new R();
            try
            {
                ValidateRequest(requestParameter);
                BeforeExecute(requestParameter, responseParameter);
                Execute(requestParameter, responseParameter);
                AfterExecute(requestParameter, responseParameter);
            }
            catch (Exception ex)
            {
                if (!HandleException(ex, requestParameter, responseParameter))
                    throw;
            }
            return responseParameter;
        }

        protected virtual void ValidateRequest(T requestParameter)
        {
        }

        protected virtual void BeforeExecute(T requestParameter, R responseParameter)
        {
        }

        protected virtual void Execute(T requestParameter, R responseParameter)
        {
        }

        protected virtual void AfterExecute(T requestParameter, R responseParameter)
        {
        }

        /// <summary>
        /// Puts an exception into the response; false when the response has no place for it and the caller gets it.
        /// </summary>
        protected virtual bool HandleException(Exception ex, T requestParameter, R responseParameter)
        {
            return false;
        }
    }
}
