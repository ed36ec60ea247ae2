/*
 * Loads one application version by id into the response. When that record exists and has a
 * terminal type id, it looks the terminal type up to fill TerminalTypeName. Success is set even
 * when no version or terminal type is found.
 */
using Common.Message.AppVersionMessages;
using Framework.Core;
using SOLRANEX.DBHelper;

namespace SOLRANEX.AppVersionManagement
{
    public class FetchAppVersion : FetchAppVersion<FetchAppVersionReq, FetchAppVersionRes>

    {
    }

    public class FetchAppVersion<T, R> : TransformOperationBase<T, R>
        where T : FetchAppVersionReq, new()
        where R : FetchAppVersionRes, new()
    {
        protected override void Execute(T requestParameter, R responseParameter)
        {
            responseParameter.AppVersion = ApplicationVersionsDBHelper.GetApplicationVersion((long)requestParameter.AppVersionId);

            // Preset so the name is empty rather than null whenever either lookup below returns
            // nothing.
            responseParameter.TerminalTypeName = string.Empty;
            if (responseParameter.AppVersion != null && responseParameter.AppVersion.TerminalType_Id != null)
            {
                var terminalType = TerminalTypeDBHelper.GetTerminalType((long)responseParameter.AppVersion.TerminalType_Id, default);

                if (terminalType != null)
                    responseParameter.TerminalTypeName = terminalType.TypeName;
            }

            responseParameter.Success = Framework.Definitions.SuccessEnum.SUCCESS;
        }
    }
}
