/*
 * Reads, searches and saves survey questions by passing Dapper parameter sets to stored procedures
 * through DataAccessDapper. Reads pass true as the first argument and writes pass false.
 * SaveQuestionsForSurvey picks the update or the insert procedure by the entity's Id. The
 * parameters for each come from one of two private wrappers, and both wrappers use the
 * parameter-name fields declared at the top.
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
    /// DB helper class that implements database calls for table: QuestionsForSurvey.
    /// </summary>
    public class QuestionsForSurveyDBHelper
    {
        //Column Names: /// To Modify or not: NO
        private static string Id = "@Id";
        private static string QuestionTitle = "@QuestionTitle";
        private static string QuestionTitleAr = "@QuestionTitleAr";
        private static string QuestionType = "@QuestionType";

        public static QuestionForSurvey GetQuestionsForSurvey(long id)
        {
            DynamicParameters p = new DynamicParameters();
            p.Add(Id, id);
            QuestionForSurvey question = DataAccessDapper.SelectSingleObject<QuestionForSurvey>(true, Procedures.solranex_QuestionsForSurveySelect.ToString(), p);
            return question;
        }

        public static List<QuestionForSurvey> GetAllQuestionsForSurvey()
        {
            List<QuestionForSurvey> list = DataAccessDapper.SelectList<QuestionForSurvey>(true, Procedures.solranex_QuestionsForSurveySelectAll.ToString());
            return list;
        }

        public static List<SearchQuestionsForSurvey> SearchQuestionsForSurvey(SearchQuestionsForSurveyReq request)
        {
            DynamicParameters p = new DynamicParameters();
            // Only the paging and sort values of the request are sent, and they go to the search
            // procedure unchanged.
            p.Add("@DisplayLength", request.DisplayLength);
            p.Add("@DisplayStart", request.DisplayStart);
            p.Add("@SortCol", request.SortCol);
            p.Add("@SortDir", request.SortDir);
            List<SearchQuestionsForSurvey> list = DataAccessDapper.SelectList<SearchQuestionsForSurvey>(true, Procedures.solranex_QuestionsForSurveySearch.ToString(), p);
            return list;
        }

        public static long SaveQuestionsForSurvey(QuestionForSurvey entity)
        {
            // Stays -1 when the entity is null, so the caller gets -1 and no database call is
            // made.
            long result = -1;
            if (entity != null)
            {
                // An Id above zero means an existing row and picks the update; zero or a negative
                // Id picks the insert, so a new question with Id 0 is inserted.
                if (entity.Id > 0)
                {
                    DynamicParameters p = WrapeObjectUpdate(entity);
                    object o = DataAccessDapper.ExecuteScalar(false, Procedures.solranex_QuestionsForSurveyUpdate.ToString(), p);
                    // The procedure's scalar becomes the result; Convert.ToInt64 gives 0 for a
                    // null scalar.
                    result = System.Convert.ToInt64(o);
                }
                else
                {
                    DynamicParameters p = WrapeObjectInsert(entity);
                    object o = DataAccessDapper.ExecuteScalar(false, Procedures.solranex_QuestionsForSurveyInsert.ToString(), p);
                    result = System.Convert.ToInt64(o);
                }
            }
            return result;
        }

        private static DynamicParameters WrapeObjectUpdate(QuestionForSurvey objectModel)
        {
            DynamicParameters p = new DynamicParameters();
            p.Add(Id, objectModel.Id);
            p.Add(QuestionTitle, objectModel.QuestionTitle);
            p.Add(QuestionTitleAr, objectModel.QuestionTitleAr);
            p.Add(QuestionType, objectModel.QuestionType);
            return p;
        }
        private static DynamicParameters WrapeObjectInsert(QuestionForSurvey objectModel)
        {
            DynamicParameters p = new DynamicParameters();
            p.Add(QuestionTitle, objectModel.QuestionTitle);
            p.Add(QuestionTitleAr, objectModel.QuestionTitleAr);
            p.Add(QuestionType, objectModel.QuestionType);
            return p;
        }
    }
}
