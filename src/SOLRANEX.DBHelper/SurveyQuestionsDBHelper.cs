/*
 * Lists, deletes and saves survey question rows, which tie a question to a survey with an order.
 * Rows can be deleted by row id or by survey id. SaveSurveyQuestions picks the update procedure
 * for a positive Id and the insert procedure otherwise, converting the scalar result to long.
 */
using System.Collections.Generic;
using Dapper;
using Common.DbPropertyLayer;
using Common.Constants;
using SOLRANEX.Data;

namespace SOLRANEX.DBHelper
{
    /// <summary>
    /// DB helper class that implements database calls for table: SurveyQuestions.
    /// </summary>
    public class SurveyQuestionsDBHelper
    {
        //Column Names: /// To Modify or not: NO
        private static string Id = "@Id";
        private static string SurveyId = "@SurveyId";
        private static string QuestionId = "@QuestionId";
        private static string QuestionOrder = "@QuestionOrder";

        public static List<SurveyQuestion> GetAllSurveyQuestions(long? SurveyId)
        {
            DynamicParameters p = new DynamicParameters();
            // The method parameter SurveyId shadows the static SurveyId field, so the name has to
            // be written as a literal; using SurveyId here would refer to the nullable id
            // argument, not the field.
            p.Add("@SurveyId", SurveyId);
            List<SurveyQuestion> list = DataAccessDapper.SelectList<SurveyQuestion>(true, Procedures.solranex_SurveyQuestionsSelectAll.ToString(), p);
            return list;          
        }


        public static bool DeleteSurveyQuestions(long id)
        {
            DynamicParameters p = new DynamicParameters();
            p.Add(Id, id);
            return DataAccessDapper.ExecuteNoneQuery(false, Procedures.solranex_SurveyQuestionsDelete.ToString(), p);
        }
        public static bool DeleteSurveyQuestionsBySurveyId(int surveyId)
        {
            DynamicParameters p = new DynamicParameters();
            // This literal matches the SurveyId field value, and the id comes in as an int here.
            p.Add("@SurveyId", surveyId);
            return DataAccessDapper.ExecuteNoneQuery(false, Procedures.solranex_SurveyQuestionsDeleteBySurveyId.ToString(), p);
        }

        public static long SaveSurveyQuestions(SurveyQuestion entity)
        {
            // Stays -1 only when entity is null. Otherwise the converted scalar replaces it, and a
            // null scalar becomes 0.
            long result = -1;
            if (entity != null)
            {
                // For example, Id 0 or -3 takes the insert branch, while Id 8 takes the update
                // branch with @Id = 8.
                if (entity.Id > 0)
                {

                    DynamicParameters p = WrapeObjectUpdate(entity);
                    object o = DataAccessDapper.ExecuteScalar(false, Procedures.solranex_SurveyQuestionsUpdate.ToString(), p);
                    result = System.Convert.ToInt64(o);
                }
                else
                {
                    DynamicParameters p = WrapeObjectInsert(entity);
                    object o = DataAccessDapper.ExecuteScalar(false, Procedures.solranex_SurveyQuestionsInsert.ToString(), p);
                    result = System.Convert.ToInt64(o);
                }
            }
            return result;
        }


        private static DynamicParameters WrapeObjectUpdate(SurveyQuestion objectModel)
        {
            DynamicParameters p = new DynamicParameters();
            p.Add(Id, objectModel.Id);
            p.Add(QuestionOrder, objectModel.QuestionOrder);
            return p;
        }
        private static DynamicParameters WrapeObjectInsert(SurveyQuestion objectModel)
        {
            DynamicParameters p = new DynamicParameters();
            p.Add(SurveyId, objectModel.SurveyId);
            p.Add(QuestionId, objectModel.QuestionId);
            p.Add(QuestionOrder, objectModel.QuestionOrder);
            return p;
        }
    }
}
