/*
 * Loads the latest survey's questions as flat rows and reshapes them into one Question per
 * question id, each with its list of answers. The non-generic class binds the operation to the
 * default request and response types, and the request is never read.
 */
using Common.DbPropertyLayer;
using Common.Message.SurveyManagement;
using Framework.Core;
using SOLRANEX.DBHelper;
using System.Collections.Generic;
using System.Linq;

namespace SOLRANEX.SurveyManagement
{
    public class SurveyQuestions : SurveyQuestions<SurveyQuestionsReq, SurveyQuestionsRes>
    {
    }

    public class SurveyQuestions<T, R> : SOLRANEXOperationBase<T, R>
           where T : SurveyQuestionsReq, new()
           where R : SurveyQuestionsRes, new()
    {
        public override R ExecuteOperation(T requestParameter)
        {
            R response = new R();


            var lastSurvey = SurveyDBHelper.GetLastSurveyQuestions();

            // With no rows, Questions is left as new R() created it.
            if (lastSurvey != null && lastSurvey.Any())
            {
                response.Questions = new List<Question>();

                // Title, Arabic title and type come from each group's first row, and groups keep
                // the order in which each id first appears.
                var groupedQuestions = lastSurvey.GroupBy(s => s.SurveyQuestionId).Select(s => new
                {
                    SurveyQuestionId = s.First().SurveyQuestionId,
                    QuestionTitle = s.First().QuestionTitle,
                    QuestionTitleAr = s.First().QuestionTitleAr,
                    QuestionType = s.First().QuestionType

                });



                if (groupedQuestions != null)
                {
                    groupedQuestions.ToList().ForEach(s =>
                        {
                            // Answers come from rescanning all rows for this id and skipping null
                            // QuestionsAnswerId, so GetValueOrDefault never yields zero; rows
                            // (Q1,A1), (Q1,A2), (Q2,null) give Q1 two answers and Q2 an empty
                            // list.
                            response.Questions.Add(new Common.Message.SurveyManagement.Question()
                            {
                                SurveyQuestionId = s.SurveyQuestionId,
                                QuestionTitle = s.QuestionTitle,
                                QuestionTitleAR = s.QuestionTitleAr,
                                QuestionType = s.QuestionType,
                                QuestionAnswers = lastSurvey.Where(d => d.SurveyQuestionId == s.SurveyQuestionId && d.QuestionsAnswerId != null).Select(d => new QuestionAnswer()
                                {
                                    QuestionsAnswerId = d.QuestionsAnswerId.GetValueOrDefault(),
                                    QuestionAnswerValue = d.QuestionAnswer,
                                    QuestionAnswerValueAR = d.QuestionAnswerAR
                                }).ToList()
                            });

                        });
                }
            }

            return response;
        }
    }
}
