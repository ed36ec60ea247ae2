/*
 * Saves survey answers tied to a user by calling the insert procedure with a creation date, user
 * id and survey id. The class has no update or read path.
 */
using System;
using SOLRANEX.Data;
using Common.Constants;
using Dapper;
using Common.DbPropertyLayer;

namespace SOLRANEX.DBHelper
{
    public class UserProfileSurveysAnswerDBHelper
    {
        #region UserProfileSurveysAnswer

        /// <summary>
        /// Returns -1 for a null entity. The entity's Id is never checked, so every non-null call
        /// runs the insert procedure and returns its scalar as long.
        /// </summary>
        public static long SaveUserProfileSurveysAnswer(UserProfileSurveysAnswer entity)
        {
            long result = -1;
            if (entity != null)
            {
                DynamicParameters p = WrapeObjectInsert(entity);

                var obj = DataAccessDapper.ExecuteScalar(false, Procedures.solranex_UserProfileSurveysAnswerInsert.ToString(), p);
                result = Convert.ToInt64(obj);
            }

            return result;
        }

        #region IBaseObject

        private static DynamicParameters WrapeObjectInsert(UserProfileSurveysAnswer objectModel)
        {
            DynamicParameters p = new DynamicParameters();

            p.Add(CreateDate, objectModel.CreateDate);
            p.Add(UserId, objectModel.UserId);
            p.Add(SurveyId, objectModel.SurveyId);

            return p;
        }

        #endregion

        /// <summary>
        /// Unlike the other helpers, these names carry no "@" prefix. Dapper's DynamicParameters
        /// strips a leading "@" when adding, so both forms bind the same parameter.
        /// </summary>
        public static string Id = "Id";
        public static string CreateDate = "CreateDate";
        public static string UserId = "UserId";
        public static string SurveyId = "SurveyId";

        #endregion
    }
}
