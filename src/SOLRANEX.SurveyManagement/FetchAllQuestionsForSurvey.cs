/*
 * Returns every question-for-survey record through a single database-helper call, fills the
 * response with it and marks the call successful. The non-generic class fixes the request and
 * response types for the generic operation.
 */
using Common.Constants;
using Common.DbPropertyLayer;
using Common.Exceptions;
using Common.Message;
using Common.Message.SurveyMessages;
using Common.MwComponent.ConfigAndLoggingHelper;
using Framework.Core;
using Framework.Definitions.Transform;
using SOLRANEX.DBHelper;

namespace SOLRANEX.SurveyManagement
{
    public class FetchAllQuestionsForSurvey : FetchAllQuestionsForSurvey<FetchAllQuestionsForSurveyReq, FetchAllQuestionsForSurveyRes>
    {
    }
    public class FetchAllQuestionsForSurvey<T, R> : TransformOperationBase<T, R>
        where T : FetchAllQuestionsForSurveyReq, new()
        where R : FetchAllQuestionsForSurveyRes, new()
    {
        /// <summary>
        /// No request field is read here, so every request gets the same full list.
        /// </summary>
        protected override void Execute(T requestParameter, R responseParameter)
        {
            responseParameter.QuestionForSurvey = QuestionsForSurveyDBHelper.GetAllQuestionsForSurvey();
            responseParameter.Success = Framework.Definitions.SuccessEnum.Success;
        }
    }
}
