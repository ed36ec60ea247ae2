/*
 * Loads, searches and saves surveys, and fetches survey questions with their answers, by calling
 * stored procedures through DataAccessDapper with Dapper parameter sets. Reads pass true as the
 * first argument and writes pass false. SaveSurvey picks the update or the insert procedure by the
 * entity's Id. Each has its own private wrapper built from the shared parameter-name fields.
 */
using System.Collections.Generic;
using Dapper;
using Common.DbPropertyLayer;
using Common.Constants;
using SOLRANEX.Data;
using Common.Message.SurveyMessages;

namespace SOLRANEX.DBHelper
{
    /// <summary>
    /// DB helper class that implements database calls for table: Surveys.
    /// </summary>
    public class SurveyDBHelper
    {
        //Column Names: /// To Modify or not: NO
        private static string Id = "@Id";
        private static string Title = "@Title";
        private static string CreateDate = "@CreateDate";
        private static string IsActive = "@IsActive";

        public static Survey GetSurvey(int id)
        {
            DynamicParameters p = new DynamicParameters();
            p.Add(Id, id);
            Survey survey = DataAccessDapper.SelectSingleObject<Survey>(true, Procedures.solranex_SurveySelect.ToString(), p);
            return survey;
        }

        /// <summary>
        /// The questions, with their answers, of the survey that holds the given survey question.
        /// </summary>
        public static List<SurveyQuestionsResponse> GetSurveyQuestionsBySurveyQuestionId(long surveyQuestionId)
        {
            DynamicParameters p = new DynamicParameters();
            p.Add("@SurveyQuestionId", surveyQuestionId);
            List<SurveyQuestionsResponse> list = DataAccessDapper.SelectList<SurveyQuestionsResponse>(true, Procedures.solranex_SurveyQuestionsSelectBySurveyQuestionId.ToString(), p);
            return list;
        }

        /// <summary>
        /// The questions, with their answers, of the latest active survey.
        /// </summary>
        public static List<SurveyQuestionsResponse> GetLastSurveyQuestions()
        {
            // Takes no parameters, so which survey's questions come back is decided entirely
            // inside the procedure.
            List<SurveyQuestionsResponse> list = DataAccessDapper.SelectList<SurveyQuestionsResponse>(true, Procedures.solranex_SurveySelectLastSurveyQuestions.ToString());
            return list;
        }

        public static List<SearchSurvey> SearchSurvey(SearchSurveyReq request)
        {
            // Paging, sorting, the date range and one further filter of the request are all sent
            // to the search procedure unchanged.
            DynamicParameters p = new DynamicParameters();
            p.Add("@DisplayLength", request.DisplayLength);
            p.Add("@DisplayStart", request.DisplayStart);
            p.Add("@SortCol", request.SortCol);
            p.Add("@SortDir", request.SortDir);
            p.Add("@DateFrom", request.DateFrom);
            p.Add("@DateTo", request.DateTo);
            p.Add("@TicketNo", request.TicketNo);
            List<SearchSurvey> list = DataAccessDapper.SelectList<SearchSurvey>(true, Procedures.solranex_SurveySearch.ToString(), p);
            return list;
        }

        public static long SaveSurvey(Survey entity)
        {
            // Returned as -1 when the entity is null, and no database call is made.
            long result = -1;
            if (entity != null)
            {
                // An Id above zero updates the existing survey; zero or below inserts, so an
                // entity with Id 0 goes to the insert procedure.
                if (entity.Id > 0)
                {
                    DynamicParameters p = WrapeObjectUpdate(entity);
                    object o = DataAccessDapper.ExecuteScalar(false, Procedures.solranex_SurveyUpdate.ToString(), p);
                    // The update procedure's scalar becomes the result; a null scalar converts to
                    // 0.
                    result = System.Convert.ToInt64(o);
                }
                else
                {
                    DynamicParameters p = WrapeObjectInsert(entity);
                    object o = DataAccessDapper.ExecuteScalar(false, Procedures.solranex_SurveyInsert.ToString(), p);
                    result = System.Convert.ToInt64(o);
                }
            }
            return result;
        }

        private static DynamicParameters WrapeObjectUpdate(Survey objectModel)
        {
            DynamicParameters p = new DynamicParameters();
            p.Add(Id, objectModel.Id);
            p.Add(Title, objectModel.Title);
            p.Add(IsActive, objectModel.IsActive);
            return p;
        }
        private static DynamicParameters WrapeObjectInsert(Survey objectModel)
        {
            DynamicParameters p = new DynamicParameters();
            p.Add(Title, objectModel.Title);
            p.Add(CreateDate, objectModel.CreateDate);
            p.Add(IsActive, objectModel.IsActive);
            return p;
        }
    }
}
