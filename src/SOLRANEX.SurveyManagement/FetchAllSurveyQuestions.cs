/*
 * Loads the survey-question links into the response through the database helper, optionally
 * narrowed to one survey, and reports success.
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
    public class FetchAllSurveyQuestions : FetchAllSurveyQuestions<FetchAllSurveyQuestionsReq, FetchAllSurveyQuestionsRes>
    {

    }
    public class FetchAllSurveyQuestions<T, R> : TransformOperationBase<T, R>
        where T : FetchAllSurveyQuestionsReq, new()
        where R : FetchAllSurveyQuestionsRes, new()
    {
        protected override void Execute(T requestParameter, R responseParameter)
        {
            var res = (FetchAllSurveyQuestionsRes)responseParameter;
            // A null SurveyId is passed on as null rather than read with .Value, so the helper
            // gets no survey filter instead of throwing; a SurveyId of 7 is passed as 7.
            res.SurveyQuestions = SurveyQuestionsDBHelper.GetAllSurveyQuestions(requestParameter.SurveyId != null ? requestParameter.SurveyId.Value : (long?)null);
            responseParameter.Success = Framework.Definitions.SuccessEnum.Success;
        }
    }
}
