/*
 * Declares the survey WCF contract over SurveyMessages types. Surveys have search, fetch and save
 * operations. The QuestionsForSurvey operations are search, fetch, fetch-all and save, while
 * SurveyQuestions has only fetch-all and save. Each operation uses its own message pair, so the
 * two question sets can change independently.
 */
using System.ServiceModel;
using Common.Message.SurveyMessages;

namespace SOLRANEX.Services.Interfaces.Transform
{
    [ServiceContract]
    public interface ISurvey
    {
        [OperationContract]
        SearchSurveyRes Search(SearchSurveyReq request);

        [OperationContract]
        FetchSurveyRes Fetch(FetchSurveyReq request);

        [OperationContract]
        SaveSurveyRes Save(SaveSurveyReq request);

        [OperationContract]
        SearchQuestionsForSurveyRes SearchQuestionsForSurvey(SearchQuestionsForSurveyReq request);

        [OperationContract]
        FetchQuestionsForSurveyRes FetchQuestionsForSurvey(FetchQuestionsForSurveyReq request);

        [OperationContract]
        FetchAllQuestionsForSurveyRes FetchAllQuestionsForSurvey(FetchAllQuestionsForSurveyReq request);

        [OperationContract]
        SaveQuestionsForSurveyRes SaveQuestionsForSurvey(SaveQuestionsForSurveyReq request);

        [OperationContract]
        FetchAllSurveyQuestionsRes FetchAllSurveyQuestions(FetchAllSurveyQuestionsReq request);

        [OperationContract]
        SaveSurveyQuestionsRes SaveSurveyQuestions(SaveSurveyQuestionsReq request);
    }
}
