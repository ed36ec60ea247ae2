/*
 * Exposes survey and survey-question management on the transform pipeline. Each method forwards
 * its request to a matching operation through the inherited helper and returns that operation's
 * response. Operation objects are created per call, so no state carries from one method to
 * another.
 */
using Common.Message.SurveyMessages;
using SOLRANEX.SurveyManagement;
using SOLRANEX.Services.Interfaces.Transform;

namespace SOLRANEX.Services.Transform
{
    public class SurveyService : SOLRANEXTransformServiceBase, ISurvey
    {
        public SearchSurveyRes Search(SearchSurveyReq request)
        {
            return ExecuteOperation<SearchSurvey, SearchSurveyReq, SearchSurveyRes>(request);
        }
        public FetchSurveyRes Fetch(FetchSurveyReq request)
        {
            return ExecuteOperation<FetchSurvey, FetchSurveyReq, FetchSurveyRes>(request);
        }
        public SaveSurveyRes Save(SaveSurveyReq request)
        {
            return ExecuteOperation<SaveSurvey, SaveSurveyReq, SaveSurveyRes>(request);
        }

        /// <summary>
        /// The QuestionsForSurvey methods (search, fetch, fetch all, save) and the SurveyQuestions
        /// methods (fetch all, save) are separate groups with different operations and messages.
        /// They are not interchangeable, so use the group whose request type matches.
        /// </summary>
        public SearchQuestionsForSurveyRes SearchQuestionsForSurvey(SearchQuestionsForSurveyReq request)
        {
            return ExecuteOperation<SearchQuestionsForSurvey, SearchQuestionsForSurveyReq, SearchQuestionsForSurveyRes>(request);
        }
        public FetchQuestionsForSurveyRes FetchQuestionsForSurvey(FetchQuestionsForSurveyReq request)
        {
            return ExecuteOperation<FetchQuestionsForSurvey, FetchQuestionsForSurveyReq, FetchQuestionsForSurveyRes>(request);
        }
        public FetchAllQuestionsForSurveyRes FetchAllQuestionsForSurvey(FetchAllQuestionsForSurveyReq request)
        {
            return ExecuteOperation<FetchAllQuestionsForSurvey, FetchAllQuestionsForSurveyReq, FetchAllQuestionsForSurveyRes>(request);
        }
        public SaveQuestionsForSurveyRes SaveQuestionsForSurvey(SaveQuestionsForSurveyReq request)
        {
            return ExecuteOperation<SaveQuestionsForSurvey, SaveQuestionsForSurveyReq, SaveQuestionsForSurveyRes>(request);
        }

        /// <summary>
        /// FetchAllSurveyQuestions differs from FetchAllQuestionsForSurvey only in the operation
        /// and message pair it uses; the service maps each name to its own operation.
        /// </summary>
        public FetchAllSurveyQuestionsRes FetchAllSurveyQuestions(FetchAllSurveyQuestionsReq request)
        {
            return ExecuteOperation<FetchAllSurveyQuestions, FetchAllSurveyQuestionsReq, FetchAllSurveyQuestionsRes>(request);
        }
        public SaveSurveyQuestionsRes SaveSurveyQuestions(SaveSurveyQuestionsReq request)
        {
            return ExecuteOperation<SaveSurveyQuestions, SaveSurveyQuestionsReq, SaveSurveyQuestionsRes>(request);
        }
    }
}
