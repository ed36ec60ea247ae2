/*
 * Turns any exception of an operation into a response with Success false and a message, and
 * reports it as handled so it goes no further.
 */
using System;
using Common.Constants;
using Common.Exceptions;
using Framework.Definitions.PrivoraBill;
using Framework.Manager;

namespace Framework.Core
{
    /// <summary>
    /// Base of the merchant app's public operations (no session): the response carries Success and a Message.
    /// </summary>
    public abstract class PrivoraBillExtBase<T, R> : SOLRANEXOperationBase<T, R>
        where T : PrivoraBillExtRequestBase, new()
        where R : PrivoraBillExtResponseBase, new()
    {
        protected override bool HandleException(Exception ex, T requestParameter, R responseParameter)
        {
            responseParameter.Success = false;
            if (ex is SOLRANEXException)
            {
                responseParameter.Message = ex.Message;
            }
            else
            {
                // Only exceptions outside the SOLRANEX family are logged here. The returned ticket
                // number is put in front of the general error text so the caller can quote it.
                long ticket = LogManager.LogException(ex);
                responseParameter.Message = string.Format(MwServerConstants.ErrorTicketFormat, ticket) + ":" + GetErrorMessage(ErrorMessagesEnum.GeneralSystemError);
            }
            return true;
        }
    }
}
