/*
 * Saves a question for a survey and then brings its answer options in line with the request.
 * Stored options missing from the request are deleted. Request options that carry an Id are then
 * saved under the question id returned by the first save. Deletion runs only when the incoming
 * question Id is positive, so a question arriving with Id 0 skips that step.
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
using System.Linq;

namespace SOLRANEX.SurveyManagement
{
    public class SaveQuestionsForSurvey : SaveQuestionsForSurvey<SaveQuestionsForSurveyReq, SaveQuestionsForSurveyRes>
    {
    }
    public class SaveQuestionsForSurvey<T, R> : TransformOperationBase<T, R>
        where T : SaveQuestionsForSurveyReq, new()
        where R : SaveQuestionsForSurveyRes, new()
    {
        protected override void Execute(T requestParameter, R responseParameter)
        {
            responseParameter.Id = QuestionsForSurveyDBHelper.SaveQuestionsForSurvey(requestParameter.QuestionForSurvey);

            if (requestParameter.QuestionForSurvey.Id > 0)
            {
                var QuestionsAnswerForSurveys = QuestionsAnswerForSurveyDBHelper.GetQuestionsAnswerForSurveyByQuestionsForSurveyId(requestParameter.QuestionForSurvey.Id);
                // A stored option counts as removed when no request option has its Id. For
                // example, stored ids {3,4,5} and request ids {3,5,0} give deletedIds {4}.
                var deletedIds = QuestionsAnswerForSurveys.Where(s => requestParameter.QuestionsAnswerForSurvey.All(x => x.Id != s.Id)).Select(s => s.Id).ToList();

                if (deletedIds.Count > 0)
                {
                    deletedIds.ForEach(el =>
                    {
                        QuestionsAnswerForSurveyDBHelper.DeleteQuestionsAnswerForSurvey(el);
                    });
                }
            }

            if (requestParameter.QuestionsAnswerForSurvey.Where(s => s.Id != 0).Count() > 0)
            {
                foreach (var item in requestParameter.QuestionsAnswerForSurvey.Where(s => s.Id != 0))
                {
                    // Each option is pointed at the id returned by the question save rather than
                    // at the request's own question Id.
                    item.QuestionsForSurveyId = responseParameter.Id;
                    QuestionsAnswerForSurveyDBHelper.SaveQuestionsAnswerForSurvey(item);
                }
            }

            responseParameter.Success = Framework.Definitions.SuccessEnum.Success;
        }
    }
}
