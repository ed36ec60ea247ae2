/*
 * Assigns an application version to a set of terminals with an update schedule, rejecting requests
 * for an unknown version or with no terminals, and reports through the response whether the
 * assignment succeeded.
 */
using Common.Constants;
using Common.Exceptions;
using Common.Message.AppVersionMessages;
using Framework.Core;
using SOLRANEX.DBHelper;

namespace SOLRANEX.AppVersionManagement
{
    /// <summary>
    /// Binds the generic operation to the concrete request and response message types.
    /// </summary>
    public class AssignAppVersionToTerminals : AssignAppVersionToTerminals<AssignAppVersionToTerminalsReq, AssignAppVersionToTerminalsRes>

    {
    }

    public class AssignAppVersionToTerminals<T, R> : TransformOperationBase<T, R>
        where T : AssignAppVersionToTerminalsReq, new()
        where R : AssignAppVersionToTerminalsRes, new()
    {
        protected override void ValidateRequest(T requestParameter)
        {
            // The version check comes before the terminal count check.
            ApplicationVersionsDBHelper.CheckApplicationVersionExists(requestParameter.AppVersionId);

            // An empty terminal list is rejected with a business exception.
            if (requestParameter.Terminals.Count == 0)
            {
                throw new SOLRANEXSystemException(BusinessExceptionConstants.SeletedTerminalsCount);
            }
        }

        protected override void Execute(T requestParameter, R responseParameter)
        {
            // The schedule fields are passed through unchanged, and the helper's boolean result
            // decides the outcome.
            bool updated = ApplicationVersionsDBHelper.AssignApplicationVersionToTerminals(requestParameter.AppVersionId,
                requestParameter.IsUpdateNow, requestParameter.UpdateStartDate, requestParameter.UpdateTimeFrom,
                requestParameter.UpdateTimeTo, requestParameter.Terminals);

            if (updated)
            {
                responseParameter.Success = Framework.Definitions.SuccessEnum.SUCCESS;
            }
            else
            {
                // A false result is reported as Failure in the response rather than thrown.
                responseParameter.Success = Framework.Definitions.SuccessEnum.Failure;
            }
        }
    }
}
