/*
 * WCF service contract with two operations, each taking its own request message type and returning
 * its own response message type.
 */
using System.ServiceModel;
using Common.Message.SurveyManagement;

namespace SOLRANEX.Services.Interfaces
{
    [ServiceContract]
    public interface IUserSurvey
    {
        [OperationContract]
        SaveUserSurveyResponse SaveUserSurvey(SaveUserSurveyRequest request);

        [OperationContract]
        SurveyQuestionsRes SurveyQuestions(SurveyQuestionsReq request);
    }
}
