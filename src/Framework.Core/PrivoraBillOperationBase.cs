/*
 * Checks the session of a call and keeps the user it finds for the operation and for the bank
 * lookup. Each exception is mapped to a Success code and an error list. Unexpected failures also
 * get a logged ticket.
 */
using System;
using System.Collections.Generic;
using Common.Constants;
using Common.DbPropertyLayer;
using Common.Exceptions;
using Framework.Definitions;
using Framework.Definitions.PrivoraBill;
using Framework.Manager;
using SOLRANEX.DBHelper;

namespace Framework.Core
{
    /// <summary>
    /// Base of the merchant app operations: a call carries the session of a logged-in user unless the operation
    /// allows anonymous calls; errors go to the response's Success and Errors.
    /// </summary>
    public abstract class PrivoraBillOperationBase<T, R> : SOLRANEXOperationBase<T, R>
        where T : PrivoraBillRequestBase, new()
        where R : PrivoraBillResponseBase, new()
    {
        /// <summary>The logged-in user of the call; null for an anonymous call.</summary>
        protected UserProfile profile;

        protected override void Authorize(T requestParameter)
        {
            UserProfile user = null;
            // A user is looked up only when the request carries both a session id and a user id.
            // The profile is dropped unless its current session matches and IsOnline is true, so a
            // stale or logged-out session counts as anonymous.
            if (!string.IsNullOrEmpty(requestParameter.SessionId) && requestParameter.CurrentUserId.HasValue)
            {
                user = UserProfileDBHelper.GetUserProfile(requestParameter.CurrentUserId.Value, false);
                if (user != null && (user.CurrentSessionId != requestParameter.SessionId || user.IsOnline != true))
                    user = null;
            }
            // Background tasks and operations that allow anonymous calls go on with a null
            // profile.
            if (user == null && !AllowAnonymous && !IsBackgroundTask)
                throw new SOLRANEXNotAuthorizedException(MwServerConstants.NotAuthorized);
            profile = user;
        }

        protected override long? BankIdOf(T requestParameter)
        {
            // Null when Authorize kept no user.
            return profile?.BankId;
        }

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

            // Business and authorization errors are expected outcomes and get no ticket. Anything
            // else is logged with the caller's IP.
            if (!(ex is SOLRANEXBusinessException || ex is SOLRANEXNotAuthorizedException))
                responseParameter.ErrorTicket = LogManager.LogException(ex, 0, requestParameter.RequestIp).ToString();
            // An exception outside the SOLRANEX family shows only the general error text, never
            // its own message.
            responseParameter.Errors.Add(ex is SOLRANEXException ? ex.Message : GetErrorMessage(ErrorMessagesEnum.GeneralSystemError));
            return true;
        }
    }
}
