/*
 * Records one user's answers to a survey. The survey rows are found from the first answered
 * question, and each submitted answer is checked against the questions and allowed options in
 * those rows. List and checkbox answers keep only option ids that belong to their question, and
 * other types keep non-blank text. A header row is saved first to get its id, and then each kept
 * detail row is saved with that id. If nothing valid remains, an exception is thrown and nothing
 * is stored.
 */
using Common.Constants;
using Common.DbPropertyLayer;
using Common.Exceptions;
using Common.Message;
using Common.Message.SurveyManagement;
using Common.Message.UserProfileManagement;
using Common.MwComponent.ConfigAndLoggingHelper;
using Framework.Core;
using Framework.Definitions.Transform;
using SOLRANEX.DBHelper;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SOLRANEX.SurveyManagement
{
    public class SaveUserSurvey : SaveUserSurvey<SaveUserSurveyRequest, SaveUserSurveyResponse>
    {

    }
    public class SaveUserSurvey<T, R> : SOLRANEXOperationBase<T, R>
        where T : SaveUserSurveyRequest, new()
        where R : SaveUserSurveyResponse, new()
    {
        /// <summary>
        /// Overrides the whole operation rather than Execute, and returns a newly created response
        /// with no fields set in this method.
        /// </summary>
        public override R ExecuteOperation(T requestParameter)
        {
            #region DalCode

            var responseParameter = new R();

            UserProfileSurveysAnswer userProfileSurveysAnswer = null;
            List<UserProfileSurveysAnswerDetail> userDetails = new List<UserProfileSurveysAnswerDetail>();
            if (requestParameter.AnswerQuestions != null && requestParameter.AnswerQuestions.Any())
            {
                // Only the first answer's SurveyQuestionId is used to look up the survey rows, and
                // the other answers are then matched against whatever questions those rows
                // contain.
                var firstQuestion = requestParameter.AnswerQuestions.First().SurveyQuestionId;

                var surveyQuestions = SurveyDBHelper.GetSurveyQuestionsBySurveyQuestionId(firstQuestion);

                if (surveyQuestions != null && surveyQuestions.Any())
                {
                    var questions = new List<Question>();

                    // Several rows can share a SurveyQuestionId, so grouping keeps one entry per
                    // question and copies its fields from the group's first row.
                    var groupByQuestions = surveyQuestions.GroupBy(s => s.SurveyQuestionId).Select(s => new
                    {
                        SurveyQuestionId = s.First().SurveyQuestionId,
                        QuestionTitle = s.First().QuestionTitle,
                        QuestionTitleAr = s.First().QuestionTitleAr,
                        QuestionType = s.First().QuestionType
                    });
                    if (groupByQuestions != null)
                    {
                        groupByQuestions.ToList().ForEach(s =>
                        {

                            questions.Add(new Question
                            {
                                SurveyQuestionId = s.SurveyQuestionId,
                                QuestionType = s.QuestionType,
                                QuestionAnswers = surveyQuestions.Where(d => d.SurveyQuestionId == s.SurveyQuestionId && d.QuestionsAnswerId != null).Select(d => new QuestionAnswer { QuestionsAnswerId = d.QuestionsAnswerId.Value }).ToList()
                            });
                        });
                    }

                    // The header takes its SurveyId from the first row and the local server time
                    // as CreateDate; it is saved only if at least one detail survives.
                    userProfileSurveysAnswer = new UserProfileSurveysAnswer
                    {
                        CreateDate = DateTime.Now,
                        SurveyId = surveyQuestions.First().SurveyId,
                        UserId = requestParameter.UserProfileId
                    };

                    foreach (var answerQuestion in requestParameter.AnswerQuestions)
                    {


                        // Answers for questions not found in the loaded rows are skipped without
                        // error.
                        var question = questions.FirstOrDefault(s => s.SurveyQuestionId == answerQuestion.SurveyQuestionId);

                        if (question != null)
                        {
                            if (question.QuestionType == (int)SurveyQuestionType.QuestionList || question.QuestionType == (int)SurveyQuestionType.QuestionCheckBox)
                            {
                                if (answerQuestion.QuestionAnswerIds != null && answerQuestion.QuestionAnswerIds.Any())
                                {

                                    if (question.QuestionAnswers != null)
                                    {
                                        // Only submitted ids that are allowed for the question are
                                        // kept. For example, allowed {5,6,7} and submitted {6,9}
                                        // give one detail, for option 6. Duplicates in the
                                        // submission don't repeat, because the filter walks the
                                        // allowed list.
                                        var validQuestionAnswers = question.QuestionAnswers.Where(s => answerQuestion.QuestionAnswerIds.Contains(s.QuestionsAnswerId)).Select(s => s.QuestionsAnswerId);
                                        if (validQuestionAnswers != null && validQuestionAnswers.Any())
                                        {
                                            foreach (var qa in validQuestionAnswers.ToList())
                                            {
                                                userDetails.Add(new UserProfileSurveysAnswerDetail
                                                {
                                                    SurveyQuestionId = answerQuestion.SurveyQuestionId,
                                                    QuestionsAnswerForSurveyId = qa
                                                });
                                            }
                                        }
                                    }

                                }
                            }
                            else
                            {
                                // Any type other than list or checkbox stores the raw text, and
                                // null, empty or whitespace-only text adds nothing.
                                if (!string.IsNullOrWhiteSpace(answerQuestion.QuestionAnswerValue))
                                {
                                    userDetails.Add(new UserProfileSurveysAnswerDetail
                                    {
                                        SurveyQuestionId = answerQuestion.SurveyQuestionId,
                                        AnswerValue = answerQuestion.QuestionAnswerValue
                                    });
                                }
                            }
                        }


                    }





                }


            }
            // An empty submission, an unknown first question or answers that all fail the checks
            // leave the header null or userDetails empty, which leads to the throw below.
            if (userProfileSurveysAnswer != null && userDetails != null && userDetails.Any())
            {

                // The header is saved before the details because each detail needs the id returned
                // here.
                userProfileSurveysAnswer.Id = UserProfileSurveysAnswerDBHelper.SaveUserProfileSurveysAnswer(userProfileSurveysAnswer);

                foreach (var ud in userDetails)
                {
                    ud.UserProfileSurveysAnswerId = userProfileSurveysAnswer.Id;
                    UserProfileSurveysAnswerDetailDBHelper.SaveUserProfileSurveysAnswerDetail(ud);
                }
            }
            else
            {

                throw new SOLRANEXSystemException(MwServerConstants.InvalidSurveyData);
            }

            #endregion DalCode
            return responseParameter;
        }
    }
}
