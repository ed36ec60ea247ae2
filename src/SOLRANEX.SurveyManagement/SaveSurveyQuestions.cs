/*
 * Rewrites a survey's question list from a '|'-separated string of question ids. Stored links
 * whose question is absent from the string are deleted. Each listed id is then saved with its
 * position as QuestionOrder, either by updating an existing link or by creating a new one. A null
 * string removes every link of the survey.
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
using System;
using System.Linq;

namespace SOLRANEX.SurveyManagement
{
    public class SaveSurveyQuestions : SaveSurveyQuestions<SaveSurveyQuestionsReq, SaveSurveyQuestionsRes>
    {
    }
    public class SaveSurveyQuestions<T, R> : TransformOperationBase<T, R>
        where T : SaveSurveyQuestionsReq, new()
        where R : SaveSurveyQuestionsRes, new()
    {
        protected override void Execute(T requestParameter, R responseParameter)
        {
            if (requestParameter.OrderQuestions != null)
            {
                // The pieces stay strings, so the removal check below compares them with each
                // stored QuestionId's text.
                var orderList = requestParameter.OrderQuestions.Split('|').ToList();

                var surveyQuestions = SurveyQuestionsDBHelper.GetAllSurveyQuestions(requestParameter.SurveyId);
                var sureveyDeletedItems = surveyQuestions.Where(s => orderList.All(x => x != s.QuestionId.ToString()));
                if (sureveyDeletedItems.Count() > 0)
                {
                    sureveyDeletedItems.ToList().ForEach(el =>
                    {
                        SurveyQuestionsDBHelper.DeleteSurveyQuestions(el.Id);
                    });
                }

                // The loop runs to Count - 1, so the final piece is not saved. For "12|15|" the
                // pieces are "12", "15" and "", and indexes 0 and 1 get orders 0 and 1.
                for (int x = 0; x < orderList.Count - 1; x++)
                {
                    // Convert.ToInt32 throws FormatException on a non-numeric piece, which stops
                    // the loop after the deletions and any earlier saves have already run.
                    var surveyQuestion = surveyQuestions.Find(s => s.QuestionId == Convert.ToInt32(orderList[x]));
                    if (surveyQuestion != null) surveyQuestion.QuestionOrder = x;
                    else
                    {
                        surveyQuestion = new SurveyQuestion()
                        {
                            QuestionId = Convert.ToInt32(orderList[x]),
                            QuestionOrder = x,
                            SurveyId = requestParameter.SurveyId
                        };
                    }
                    SurveyQuestionsDBHelper.SaveSurveyQuestions(surveyQuestion);
                }
            }
            else SurveyQuestionsDBHelper.DeleteSurveyQuestionsBySurveyId(requestParameter.SurveyId);
            responseParameter.Success = Framework.Definitions.SuccessEnum.Success;
        }
    }
}
