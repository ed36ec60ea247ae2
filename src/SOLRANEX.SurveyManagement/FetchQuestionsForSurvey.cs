/*
 * Fetches one question-for-survey record and its answer options by the same id, fills both
 * response fields and then reports success.
 */
using Common.Constants;
using Common.DbPropertyLayer;
using Common.Exceptions;
using Common.Helper;
using Common.Message;
using Common.Message.SurveyMessages;
using Common.MwComponent.ConfigAndLoggingHelper;
using Framework.Core;
using Framework.Definitions.Transform;
using SOLRANEX.DBHelper;

namespace SOLRANEX.SurveyManagement
{
    public class FetchQuestionsForSurvey : FetchQuestionsForSurvey<FetchQuestionsForSurveyReq, FetchQuestionsForSurveyRes>
    {
    }
    public class FetchQuestionsForSurvey<T, R> : TransformOperationBase<T, R>
        where T : FetchQuestionsForSurveyReq, new()
        where R : FetchQuestionsForSurveyRes, new()
    {
        protected override void Execute(T requestParameter, R responseParameter)
        {
            // Id must be set, because reading .Value on a null nullable throws
            // InvalidOperationException before any database call.
            responseParameter.QuestionForSurvey = QuestionsForSurveyDBHelper.GetQuestionsForSurvey(requestParameter.Id.Value);

            // The same request Id is the parent-question key here, so the options returned are
            // those belonging to the record loaded above.
            responseParameter.QuestionsAnswerForSurvey = QuestionsAnswerForSurveyDBHelper.GetQuestionsAnswerForSurveyByQuestionsForSurveyId(requestParameter.Id.Value);
            responseParameter.Success = Framework.Definitions.SuccessEnum.Success;
        }
    }
}
