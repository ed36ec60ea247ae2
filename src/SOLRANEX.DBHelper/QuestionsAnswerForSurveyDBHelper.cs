/*
 * Lists, deletes and saves answer rows for survey questions, building Dapper parameters from the
 * static name fields. SaveQuestionsAnswerForSurvey chooses between the update and insert
 * procedures by the entity's Id and uses WrapeObjectUpdate or WrapeObjectInsert to match. Both
 * paths convert the procedure's scalar result to long.
 */
using System.Collections.Generic;
using Dapper;
using Common.DbPropertyLayer;
using Common.Constants;
using SOLRANEX.Data;

namespace SOLRANEX.DBHelper
{
    /// <summary>
    /// DB helper class that implements database calls for table: QuestionsAnswerForSurvey.
    /// </summary>
    public class QuestionsAnswerForSurveyDBHelper
    {
        //Column Names: /// To Modify or not: NO
        private static string Id = "@Id";
        private static string QuestionsForSurveyId = "@QuestionsForSurveyId";
        private static string QuestionAnswer = "@QuestionAnswer";
        private static string QuestionAnswerAR = "@QuestionAnswerAR";

        public static List<QuestionsAnswerForSurvey> GetQuestionsAnswerForSurveyByQuestionsForSurveyId(long questionsForSurveyId)
        {
            DynamicParameters p = new DynamicParameters();
            p.Add(QuestionsForSurveyId, questionsForSurveyId);
            // Returns whatever list SelectList yields for the question id, with no extra handling
            // of an empty or null result here.
            List<QuestionsAnswerForSurvey> list = DataAccessDapper.SelectList<QuestionsAnswerForSurvey>(true, Procedures.solranex_QuestionsAnswerForSurveySelectByQuestionsForSurveyId.ToString(), p);
            return list;          
        }


        public static bool DeleteQuestionsAnswerForSurvey(long id)
        {
            DynamicParameters p = new DynamicParameters();
            p.Add(Id, id);
            // The bool from ExecuteNoneQuery is passed straight through without interpretation.
            return DataAccessDapper.ExecuteNoneQuery(false, Procedures.solranex_QuestionsAnswerForSurveyDelete.ToString(), p);
        }

        public static long SaveQuestionsAnswerForSurvey(QuestionsAnswerForSurvey entity)
        {
            // Stays -1 only when entity is null; otherwise it is replaced by the converted scalar,
            // which is 0 for a null scalar.
            long result = -1;
            if (entity != null)
            {
                // For example, an entity with Id 0 is inserted, and one with Id 12 goes to the
                // update procedure with @Id = 12.
                if (entity.Id > 0)
                {

                    DynamicParameters p = WrapeObjectUpdate(entity);
                    object o = DataAccessDapper.ExecuteScalar(false, Procedures.solranex_QuestionsAnswerForSurveyUpdate.ToString(), p);
                    result = System.Convert.ToInt64(o);
                }
                else
                {
                    DynamicParameters p = WrapeObjectInsert(entity);
                    object o = DataAccessDapper.ExecuteScalar(false, Procedures.solranex_QuestionsAnswerForSurveyInsert.ToString(), p);
                    result = System.Convert.ToInt64(o);
                }
            }
            return result;
        }


        private static DynamicParameters WrapeObjectUpdate(QuestionsAnswerForSurvey objectModel)
        {
            DynamicParameters p = new DynamicParameters();
            p.Add(Id, objectModel.Id);
            p.Add(QuestionsForSurveyId, objectModel.QuestionsForSurveyId);
            p.Add(QuestionAnswer, objectModel.QuestionAnswer);
            p.Add(QuestionAnswerAR, objectModel.QuestionAnswerAR);
            return p;
        }
        private static DynamicParameters WrapeObjectInsert(QuestionsAnswerForSurvey objectModel)
        {
            DynamicParameters p = new DynamicParameters();
            p.Add(QuestionsForSurveyId, objectModel.QuestionsForSurveyId);
            p.Add(QuestionAnswer, objectModel.QuestionAnswer);
            p.Add(QuestionAnswerAR, objectModel.QuestionAnswerAR);
            return p;
        }
    }
}
