/*
 * Saves the request's survey through the database helper, returns the id the helper hands back and
 * marks the call successful.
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
    public class SaveSurvey : SaveSurvey<SaveSurveyReq, SaveSurveyRes>
    {
    }
    public class SaveSurvey<T, R> : TransformOperationBase<T, R>
        where T : SaveSurveyReq, new()
        where R : SaveSurveyRes, new()
    {
        protected override void Execute(T requestParameter, R responseParameter)
        {
            // The response Id is whatever SaveSurvey returns, and the request's Survey is passed
            // on without checks here.
            responseParameter.Id = SurveyDBHelper.SaveSurvey(requestParameter.Survey);

            responseParameter.Success = Framework.Definitions.SuccessEnum.Success;
        }
    }
}
