/*
 * Exercises the survey admin service and the user survey service against the test database.
 * Helpers save surveys, save questions with answer lists, attach ordered questions to a survey,
 * and read questions and answers back. Admin tests check save, update, search, paging, and how
 * answers and question lists are replaced on a later save. User tests build a survey with
 * questions and check which survey's questions are served. They then save a user's filled survey
 * and read the stored answer rows by SQL. Random dates and user ids keep each test's rows apart
 * from rows left by other tests.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common.Constants;
using Common.DbPropertyLayer;
using Common.Exceptions;
using Common.Message.SurveyManagement;
using Common.Message.SurveyMessages;
using Framework.Definitions;
using SOLRANEX.Services;
using SOLRANEX.Services.Transform;
using Xunit;
using static SOLRANEX.Tests.TestDatabase;

namespace SOLRANEX.Tests
{
    /// <summary>Surveys, their questions and answers, and the surveys that users fill in.</summary>
    public class SurveyTests
    {
        /// <summary>
        /// SurveyService serves the admin side and every call wraps its request in WithSession.
        /// UserSurveyService is called below without a session.
        /// </summary>
        private readonly SurveyService service = new SurveyService();
        /// <summary>
        /// UserSurveyService serves the questions a user sees and stores a user's answers.
        /// </summary>
        private readonly UserSurveyService userSurveys = new UserSurveyService();

        public SurveyTests()
        {
            TestServer.Start();
        }

        /// <summary>
        /// Surveys default to inactive and to a create date of now. A failed save fails the caller,
        /// and the returned id is cast to int.
        /// </summary>
        private int SaveSurvey(string title, bool isActive = false, DateTime? createDate = null)
        {
            var response = service.Save(WithSession(new SaveSurveyReq { Survey = new Survey { Title = title, IsActive = isActive, CreateDate = createDate ?? DateTime.Now } }));
            Assert.Equal(SuccessEnum.Success, response.Success);
            return (int)response.Id;
        }

        /// <summary>
        /// Answers get ids -1, -2, and so on; for "Yes", "No" that is -1 for Yes and -2 for No. The
        /// update test shows that on a later save, answers with negative ids are added while
        /// existing ids are kept. Each Arabic answer is the text plus " ar", which the user survey
        /// test reads back.
        /// </summary>
        private long SaveQuestion(SurveyQuestionType type, params string[] answers)
        {
            var response = service.SaveQuestionsForSurvey(WithSession(new SaveQuestionsForSurveyReq
            {
                QuestionForSurvey = new QuestionForSurvey { QuestionTitle = Unique("Question "), QuestionTitleAr = "سؤال", QuestionType = (int)type },
                QuestionsAnswerForSurvey = answers.Select((a, i) => new QuestionsAnswerForSurvey { Id = -1 - i, QuestionAnswer = a, QuestionAnswerAR = a + " ar" }).ToList()
            }));
            Assert.Equal(SuccessEnum.Success, response.Success);
            return response.Id;
        }

        private void SetQuestions(int surveyId, params long[] questionIds)
        {
            // OrderQuestions is a list of question ids in display order, each followed by a pipe.
            // Ids 7 and 9 give "7|9|", and the reorder test shows positions become QuestionOrder 0
            // and 1.
            var response = service.SaveSurveyQuestions(WithSession(new SaveSurveyQuestionsReq { SurveyId = surveyId, OrderQuestions = string.Concat(questionIds.Select(q => q + "|")) }));
            Assert.Equal(SuccessEnum.Success, response.Success);
        }

        private List<SurveyQuestion> QuestionsOf(int surveyId)
        {
            // Each returned row links the survey to a question. Its Id identifies that link row
            // and differs from its QuestionId.
            return service.FetchAllSurveyQuestions(WithSession(new FetchAllSurveyQuestionsReq { SurveyId = surveyId })).SurveyQuestions;
        }

        private List<QuestionsAnswerForSurvey> AnswersOf(long questionId)
        {
            // The request's Id takes an int, so the long question id is cast to int.
            return service.FetchQuestionsForSurvey(WithSession(new FetchQuestionsForSurveyReq { Id = (int)questionId })).QuestionsAnswerForSurvey;
        }

        [Fact]
        public void SaveThenFetchReturnsTheSurvey()
        {
            string title = Unique("Survey ");
            int id = SaveSurvey(title, true);

            var response = service.Fetch(WithSession(new FetchSurveyReq { Id = id }));

            Assert.Equal(SuccessEnum.Success, response.Success);
            Assert.Equal(title, response.Survey.Title);
            Assert.True(response.Survey.IsActive);
        }

        [Fact]
        public void SaveWithAnIdUpdatesTheSurvey()
        {
            int id = SaveSurvey(Unique("Before "), true);

            // The update request sets no CreateDate. The service returns the same id it was given.
            var response = service.Save(WithSession(new SaveSurveyReq { Survey = new Survey { Id = id, Title = "After", IsActive = false } }));

            Assert.Equal(id, response.Id);
            var survey = service.Fetch(WithSession(new FetchSurveyReq { Id = id })).Survey;
            Assert.Equal("After", survey.Title);
            Assert.False(survey.IsActive);
        }

        [Fact]
        public void SearchFindsTheSurveysOfADayOrOneByItsNumberAndPagesThem()
        {
            // The day falls between 1990-01-01 and 3649 days later, so its date range is unlikely
            // to match surveys from other tests.
            var day = new DateTime(1990, 1, 1).AddDays(new Random().Next(3650));
            int morning = SaveSurvey("morning", createDate: day.AddHours(9));
            int evening = SaveSurvey("evening", createDate: day.AddHours(21));
            SaveSurvey("next day", createDate: day.AddDays(1).AddHours(1));

            // DateFrom and DateTo are both the day, so the 09:00 and 21:00 surveys match and the
            // next day's 01:00 one does not. That gives a TotalCount of 2. With descending Id and
            // a page length of 1, only evening, saved later, is returned.
            var page = service.Search(WithSession(new SearchSurveyReq { DateFrom = day, DateTo = day, SortCol = "Id", SortDir = "desc", DisplayStart = 0, DisplayLength = 1 }));
            // TicketNo is matched against the survey's id.
            var byNumber = service.Search(WithSession(new SearchSurveyReq { TicketNo = morning }));

            Assert.Equal(SuccessEnum.Success, page.Success);
            Assert.Equal(2, page.TotalCount);
            Assert.Equal(new[] { evening }, page.Surveys.Select(s => s.Id).ToArray());
            Assert.Equal(new[] { morning }, byNumber.Surveys.Select(s => s.Id).ToArray());
        }

        [Fact]
        public void SaveQuestionThenFetchReturnsItWithItsAnswers()
        {
            long id = SaveQuestion(SurveyQuestionType.QuestionList, "Yes", "No");

            var response = service.FetchQuestionsForSurvey(WithSession(new FetchQuestionsForSurveyReq { Id = (int)id }));

            Assert.Equal(SuccessEnum.Success, response.Success);
            Assert.Equal(id, response.QuestionForSurvey.Id);
            Assert.Equal((int)SurveyQuestionType.QuestionList, response.QuestionForSurvey.QuestionType);
            Assert.Equal(new[] { "Yes", "No" }, response.QuestionsAnswerForSurvey.Select(a => a.QuestionAnswer).ToArray());
            // Each stored answer points back to its question.
            Assert.All(response.QuestionsAnswerForSurvey, a => Assert.Equal(id, a.QuestionsForSurveyId));
        }

        [Fact]
        public void SaveQuestionWithAnIdKeepsTheListedAnswersDeletesTheOthersAndAddsTheNew()
        {
            long id = SaveQuestion(SurveyQuestionType.QuestionCheckBox, "Red", "Green");
            // This answer is read back with its real stored id, so passing it again marks it as
            // kept.
            var red = AnswersOf(id).Single(a => a.QuestionAnswer == "Red");

            // Green is left out of the list, so it is deleted. Blue has id -1, so it is added. The
            // result is Red then Blue.
            var response = service.SaveQuestionsForSurvey(WithSession(new SaveQuestionsForSurveyReq
            {
                QuestionForSurvey = new QuestionForSurvey { Id = id, QuestionTitle = "Colours", QuestionType = (int)SurveyQuestionType.QuestionCheckBox },
                QuestionsAnswerForSurvey = new List<QuestionsAnswerForSurvey> { red, new QuestionsAnswerForSurvey { Id = -1, QuestionAnswer = "Blue" } }
            }));

            Assert.Equal(SuccessEnum.Success, response.Success);
            Assert.Equal(id, response.Id);
            Assert.Equal("Colours", service.FetchQuestionsForSurvey(WithSession(new FetchQuestionsForSurveyReq { Id = (int)id })).QuestionForSurvey.QuestionTitle);
            Assert.Equal(new[] { "Red", "Blue" }, AnswersOf(id).Select(a => a.QuestionAnswer).ToArray());
        }

        [Fact]
        public void SaveQuestionWithAnIdKeepsTheChangedTextOfAListedAnswer()
        {
            long id = SaveQuestion(SurveyQuestionType.QuestionList, "Yes", "No");
            var answers = AnswersOf(id);
            // The second answer keeps its id and gets new text. The save must store that text
            // instead of the old one.
            answers[1].QuestionAnswer = "Never";

            var response = service.SaveQuestionsForSurvey(WithSession(new SaveQuestionsForSurveyReq
            {
                QuestionForSurvey = new QuestionForSurvey { Id = id, QuestionTitle = "Again?", QuestionType = (int)SurveyQuestionType.QuestionList },
                QuestionsAnswerForSurvey = answers
            }));

            Assert.Equal(SuccessEnum.Success, response.Success);
            Assert.Equal(new[] { "Yes", "Never" }, AnswersOf(id).Select(a => a.QuestionAnswer).ToArray());
        }

        [Fact]
        public void FetchAllQuestionsReturnsEveryQuestion()
        {
            long id = SaveQuestion(SurveyQuestionType.QuestionText);

            var response = service.FetchAllQuestionsForSurvey(WithSession(new FetchAllQuestionsForSurveyReq()));

            Assert.Equal(SuccessEnum.Success, response.Success);
            // The question list is unfiltered, so its count is compared with the whole table.
            Assert.Equal(Scalar<int>("SELECT COUNT(*) FROM QuestionsForSurveys"), response.QuestionForSurvey.Count);
            Assert.Contains(id, response.QuestionForSurvey.Select(q => q.Id));
        }

        [Fact]
        public void SearchQuestionsPagesAndSortsEveryQuestion()
        {
            long first = SaveQuestion(SurveyQuestionType.QuestionText);
            long second = SaveQuestion(SurveyQuestionType.QuestionText);

            // Sorting by Id descending with a page length of 2 puts the two newest questions
            // first: second, then first. TotalCount still counts every question.
            var response = service.SearchQuestionsForSurvey(WithSession(new SearchQuestionsForSurveyReq { SortCol = "Id", SortDir = "desc", DisplayStart = 0, DisplayLength = 2 }));

            Assert.Equal(SuccessEnum.Success, response.Success);
            Assert.Equal(Scalar<int>("SELECT COUNT(*) FROM QuestionsForSurveys"), response.TotalCount);
            Assert.Equal(new[] { second, first }, response.Surveys.Select(q => q.Id).ToArray());
        }

        [Fact]
        public void FetchAllSurveyQuestionsReturnsTheQuestionsOfOneSurveyOrOfAll()
        {
            int survey = SaveSurvey(Unique("Survey "));
            int other = SaveSurvey(Unique("Other "));
            long question = SaveQuestion(SurveyQuestionType.QuestionText);
            // One question is linked to two surveys. A request with no SurveyId returns link rows
            // for both.
            SetQuestions(survey, question);
            SetQuestions(other, question);

            var ofSurvey = QuestionsOf(survey);
            var all = service.FetchAllSurveyQuestions(WithSession(new FetchAllSurveyQuestionsReq())).SurveyQuestions;

            Assert.Equal(new[] { question }, ofSurvey.Select(q => q.QuestionId).ToArray());
            Assert.Equal(survey, ofSurvey.Single().SurveyId);
            Assert.Contains(all, q => q.SurveyId == survey && q.QuestionId == question);
            Assert.Contains(all, q => q.SurveyId == other && q.QuestionId == question);
        }

        [Fact]
        public void SaveSurveyQuestionsReordersAddsAndRemovesQuestions()
        {
            int survey = SaveSurvey(Unique("Survey "));
            long a = SaveQuestion(SurveyQuestionType.QuestionText), b = SaveQuestion(SurveyQuestionType.QuestionText), c = SaveQuestion(SurveyQuestionType.QuestionText);
            SetQuestions(survey, a, b);
            // keptRow is the id of a's link row, checked after the reorder to show the row was
            // reused.
            long keptRow = QuestionsOf(survey).Single(q => q.QuestionId == a).Id;

            // Setting c, a removes b, adds c at order 0 and moves a to order 1 while a keeps its
            // link row.
            SetQuestions(survey, c, a);

            var questions = QuestionsOf(survey);
            Assert.Equal(new[] { c, a }, questions.Select(q => q.QuestionId).ToArray());
            Assert.Equal(new[] { 0, 1 }, questions.Select(q => q.QuestionOrder).ToArray());
            Assert.Equal(keptRow, questions.Single(q => q.QuestionId == a).Id);
        }

        [Fact]
        public void SaveSurveyQuestionsWithoutAListRemovesEveryQuestion()
        {
            int survey = SaveSurvey(Unique("Survey "));
            SetQuestions(survey, SaveQuestion(SurveyQuestionType.QuestionText), SaveQuestion(SurveyQuestionType.QuestionText));

            // A null list removes every question from the survey, and the call still succeeds.
            var response = service.SaveSurveyQuestions(WithSession(new SaveSurveyQuestionsReq { SurveyId = survey, OrderQuestions = null }));

            Assert.Equal(SuccessEnum.Success, response.Success);
            Assert.Empty(QuestionsOf(survey));
        }

        [Fact]
        public void SurveyQuestionsReturnsTheQuestionsOfTheNewestActiveSurveyWithTheirAnswers()
        {
            long text = SaveQuestion(SurveyQuestionType.QuestionText);
            long list = SaveQuestion(SurveyQuestionType.QuestionList, "Good", "Bad");
            int survey = SaveSurvey(Unique("Active "), true, DateTime.Now);
            // The list question is placed first, so Questions[0] is the list and Questions[1] is
            // the text question with no answers.
            SetQuestions(survey, list, text);
            // This survey is newer but inactive, so its questions must not be served.
            SaveSurvey(Unique("Inactive "), false, DateTime.Now.AddSeconds(1));

            var response = userSurveys.SurveyQuestions(new SurveyQuestionsReq());

            var ids = QuestionsOf(survey).Select(q => q.Id).ToArray();
            // SurveyQuestionId is the id of the survey-question link row, not the question id.
            Assert.Equal(ids, response.Questions.Select(q => q.SurveyQuestionId).ToArray());
            Assert.Equal((int)SurveyQuestionType.QuestionList, response.Questions[0].QuestionType);
            Assert.Equal(new[] { "Good", "Bad" }, response.Questions[0].QuestionAnswers.Select(a => a.QuestionAnswerValue).ToArray());
            Assert.Equal(new[] { "Good ar", "Bad ar" }, response.Questions[0].QuestionAnswers.Select(a => a.QuestionAnswerValueAR).ToArray());
            Assert.Empty(response.Questions[1].QuestionAnswers);
        }

        [Fact]
        public void SaveUserSurveyStoresTheWrittenValuesAndTheAnswersOfTheQuestion()
        {
            long text = SaveQuestion(SurveyQuestionType.QuestionText);
            long check = SaveQuestion(SurveyQuestionType.QuestionCheckBox, "Fast", "Cheap");
            // This answer belongs to a question outside the survey and is sent below as a stray
            // answer.
            long foreignAnswer = AnswersOf(SaveQuestion(SurveyQuestionType.QuestionList, "Elsewhere")).Single().Id;
            int survey = SaveSurvey(Unique("Filled "));
            SetQuestions(survey, text, check);
            var rows = QuestionsOf(survey);
            long textRow = rows.Single(q => q.QuestionId == text).Id, checkRow = rows.Single(q => q.QuestionId == check).Id;
            long fast = AnswersOf(check).Single(a => a.QuestionAnswer == "Fast").Id;
            // The random user id is not inserted into UserProfiles. It only keeps the stored
            // answer rows apart from other tests.
            int userId = new Random().Next(100000, int.MaxValue);

            // The text question stores a written value. The check question is sent fast and the
            // foreign answer, and only fast is stored.
            userSurveys.SaveUserSurvey(new SaveUserSurveyRequest
            {
                UserProfileId = userId,
                AnswerQuestions = new List<AnswerQuestion>
                {
                    new AnswerQuestion { SurveyQuestionId = textRow, QuestionAnswerValue = "Very good" },
                    new AnswerQuestion { SurveyQuestionId = checkRow, QuestionAnswerIds = new List<long> { fast, foreignAnswer } }
                }
            });

            // One answer header row is written for the user and the survey, and the detail rows
            // hang off it.
            long answerId = Scalar<long>("SELECT Id FROM UserProfileSurveysAnswers WHERE UserId = @userId AND SurveyId = @survey", new { userId, survey });
            Assert.Equal("Very good", Scalar<string>("SELECT AnswerValue FROM UserProfileSurveysAnswerDetails WHERE UserProfileSurveysAnswerId = @answerId AND SurveyQuestionId = @textRow", new { answerId, textRow }));
            Assert.Equal(fast, Scalar<long>("SELECT QuestionsAnswerForSurveyId FROM UserProfileSurveysAnswerDetails WHERE UserProfileSurveysAnswerId = @answerId AND SurveyQuestionId = @checkRow", new { answerId, checkRow }));
            // Exactly two detail rows are stored, one per question, because the foreign answer id
            // is dropped.
            Assert.Equal(2, Scalar<int>("SELECT COUNT(*) FROM UserProfileSurveysAnswerDetails WHERE UserProfileSurveysAnswerId = @answerId", new { answerId }));
        }

        [Fact]
        public void SaveUserSurveyRefusesASurveyWithoutAnyValidAnswer()
        {
            long check = SaveQuestion(SurveyQuestionType.QuestionCheckBox, "Fast");
            int survey = SaveSurvey(Unique("Empty "));
            SetQuestions(survey, check);
            int userId = new Random().Next(100000, int.MaxValue);

            // Answer id -5 matches no answer, so no valid answer remains. The service throws
            // instead of returning an error response.
            var error = Assert.Throws<SOLRANEXSystemException>(() => userSurveys.SaveUserSurvey(new SaveUserSurveyRequest
            {
                UserProfileId = userId,
                AnswerQuestions = new List<AnswerQuestion> { new AnswerQuestion { SurveyQuestionId = QuestionsOf(survey).Single().Id, QuestionAnswerIds = new List<long> { -5 } } }
            }));

            Assert.Equal(MwServerConstants.InvalidSurveyData, error.Message);
            // Nothing is written for the user when the survey is refused.
            Assert.Equal(0, Scalar<int>("SELECT COUNT(*) FROM UserProfileSurveysAnswers WHERE UserId = @userId", new { userId }));
        }
    }
}
