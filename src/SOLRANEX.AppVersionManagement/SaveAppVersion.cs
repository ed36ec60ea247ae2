/*
 * Passes the request's AppVersion to SaveApplicationVersions, stores the id it returns in
 * AppVesionId, and marks the response successful.
 */
using Common.Message.AppVersionMessages;
using Framework.Core;
using SOLRANEX.DBHelper;

namespace SOLRANEX.AppVersionManagement
{
    public class SaveAppVersion : SaveAppVersion<SaveAppVersionReq, SaveAppVersionRes>

    {
    }

    public class SaveAppVersion<T, R> : TransformOperationBase<T, R>
        where T : SaveAppVersionReq, new()
        where R : SaveAppVersionRes, new()
    {
        protected override void Execute(T requestParameter, R responseParameter)
        {
            responseParameter.AppVesionId = ApplicationVersionsDBHelper.SaveApplicationVersions(requestParameter.AppVersion);
            // Reached only after the save call returns, so an exception from it leaves Success
            // unset.
            responseParameter.Success = Framework.Definitions.SuccessEnum.SUCCESS;
        }
    }
}
