/*
 * Exposes saving a user's survey answers and fetching the survey questions. Unlike the transform
 * services, it derives from SOLRANEXServiceBase, and each call goes through that base's
 * ExecuteOperation.
 */
using Common.Message.SurveyManagement;
using SOLRANEX.Services.Interfaces;
using SOLRANEX.SurveyManagement;

namespace SOLRANEX.Services
{
    public class UserSurveyService : SOLRANEXServiceBase, IUserSurvey
    {
        public SaveUserSurveyResponse SaveUserSurvey(SaveUserSurveyRequest request)
        {
            return ExecuteOperation<SaveUserSurvey, SaveUserSurveyRequest, SaveUserSurveyResponse>(request);
        }

        public SurveyQuestionsRes SurveyQuestions(SurveyQuestionsReq request)
        {
            return ExecuteOperation<SurveyQuestions, SurveyQuestionsReq, SurveyQuestionsRes>(request);
        }
    }
}
