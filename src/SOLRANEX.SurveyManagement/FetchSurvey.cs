/*
 * Reads a single survey by the request's Id through the database helper and returns it with a
 * success flag.
 */
using Common.Constants;
using Common.Exceptions;
using Common.Message;
using Common.Message.SurveyMessages;
using Common.MwComponent.ConfigAndLoggingHelper;
using Framework.Core;
using Framework.Definitions.Transform;
using SOLRANEX.DBHelper;

namespace SOLRANEX.SurveyManagement
{
    public class FetchSurvey : FetchSurvey<FetchSurveyReq, FetchSurveyRes>
    {
    }
    public class FetchSurvey<T, R> : TransformOperationBase<T, R>
        where T : FetchSurveyReq, new()
        where R : FetchSurveyRes, new()
    {
        protected override void Execute(T requestParameter, R responseParameter)
        {
            // Id.Value throws InvalidOperationException when the request has no Id, so callers
            // must supply one.
            responseParameter.Survey = SurveyDBHelper.GetSurvey(requestParameter.Id.Value);
            responseParameter.Success = Framework.Definitions.SuccessEnum.Success;
        }
    }
}
