/*
 * Fills the response's AppVersions from ApplicationVersionsDBHelper, then marks it successful. A
 * positive BankId selects the per-bank query; otherwise the unfiltered query is used. The
 * non-generic class fixes the request and response types, and the generic class accepts derived
 * message types.
 */
using Common.Message.AppVersionMessages;
using Framework.Core;
using SOLRANEX.DBHelper;

namespace SOLRANEX.AppVersionManagement
{
    public class FetchAllAppVersion : FetchAllAppVersion<FetchAllAppVersionReq, FetchAllAppVersionRes>

    {
    }

    public class FetchAllAppVersion<T, R> : TransformOperationBase<T, R>
        where T : FetchAllAppVersionReq, new()
        where R : FetchAllAppVersionRes, new()
    {
        protected override void Execute(T requestParameter, R responseParameter)
        {
            // A BankId of 0 or a negative value falls through to the unfiltered query rather than
            // failing.
            if (requestParameter.BankId > 0)
            {
                responseParameter.AppVersions = ApplicationVersionsDBHelper.GetAllApplicationVersionsByBank(requestParameter.BankId);
            }
            else
            {
                responseParameter.AppVersions = ApplicationVersionsDBHelper.GetAllApplicationVersions();
            }

            responseParameter.Success = Framework.Definitions.SuccessEnum.SUCCESS;
        }
    }
}
