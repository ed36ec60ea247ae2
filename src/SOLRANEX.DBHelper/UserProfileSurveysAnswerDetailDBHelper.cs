/*
 * Inserts one survey answer detail through a stored procedure and returns the procedure's scalar
 * as a long. The private wrapper maps the entity's four fields to parameters. Their names come
 * from the public static strings declared at the end of the class, which have no '@' prefix.
 */
using System;
using SOLRANEX.Data;
using Common.Constants;
using Dapper;
using Common.DbPropertyLayer;

namespace SOLRANEX.DBHelper
{
    public class UserProfileSurveysAnswerDetailDBHelper
    {
        #region UserProfileSurveysAnswerDetail

        public static long SaveUserProfileSurveysAnswerDetail(UserProfileSurveysAnswerDetail entity)
        {
            // A null entity skips the database and returns -1.
            long result = -1;
            if (entity != null)
            {
                // There is no update path: every non-null entity goes to the insert procedure,
                // whatever its Id.
                DynamicParameters p = WrapeObjectInsert(entity);

                var obj = DataAccessDapper.ExecuteScalar(false, Procedures.solranex_UserProfileSurveysAnswerDetailInsert.ToString(), p);
                result = Convert.ToInt64(obj);
            }

            return result;
        }

        #region IBaseObject

        private static DynamicParameters WrapeObjectInsert(UserProfileSurveysAnswerDetail objectModel)
        {
            DynamicParameters p = new DynamicParameters();

            p.Add(UserProfileSurveysAnswerId, objectModel.UserProfileSurveysAnswerId);
            p.Add(SurveyQuestionId, objectModel.SurveyQuestionId);
            p.Add(QuestionsAnswerForSurveyId, objectModel.QuestionsAnswerForSurveyId);
            p.Add(AnswerValue, objectModel.AnswerValue);

            return p;
        }

        #endregion

        public static string Id = "Id";
        public static string UserProfileSurveysAnswerId = "UserProfileSurveysAnswerId";
        public static string SurveyQuestionId = "SurveyQuestionId";
        public static string QuestionsAnswerForSurveyId = "QuestionsAnswerForSurveyId";
        public static string AnswerValue = "AnswerValue";

        #endregion
    }
}
