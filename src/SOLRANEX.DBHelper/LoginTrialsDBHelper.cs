/*
 * Reads and writes a user's login-trial record through stored procedures called via
 * DataAccessDapper. Two lookups by user id either test for a row or map it to a LoginTrial.
 * SaveLoginTrial picks update or insert from the entity's Id and builds its parameters with one of
 * two private wrappers that share the static parameter-name fields.
 */
using Common.Constants;
using Common.DbPropertyLayer;
using Dapper;
using SOLRANEX.Data;
using System;

namespace SOLRANEX.DBHelper
{
    public class LoginTrialsDBHelper
    {
        /// <summary>
        /// Parameter names shared by both wrappers; Dapper binds DynamicParameters by name, so each
        /// must match the name the stored procedure declares.
        /// </summary>
        static string Id = "@Id";
        static string UserId = "@UserId";
        static string LastLoginDate = "@LastLoginDate";
        static string TrialCount = "@TrialCount";

        public static bool CheckLoginTrialExists(long UserId)
        {
            DynamicParameters parameters = new DynamicParameters();

            parameters.Add("@UserId", UserId);

            // Runs the same select-by-user procedure as GetLoginTrialByUserId, so this answers
            // whether that query finds a row for the user.
            var result = DataAccessDapper.CheckExists(true, Procedures.solranex_LoginTrialsSelectByUserId.ToString(), parameters);

            return result;
        }

        public static LoginTrial GetLoginTrialByUserId(long UserId)
        {
            DynamicParameters parameters = new DynamicParameters();

            parameters.Add("@UserId", UserId);

            var result = DataAccessDapper.SelectSingleObject<LoginTrial>(true, Procedures.solranex_LoginTrialsSelectByUserId.ToString(), parameters);

            return result;
        }

        public static long SaveLoginTrial(LoginTrial entity)
        {
            // Stays -1 for a null entity, which never reaches the database; otherwise it holds the
            // procedure's scalar as a long, and a null scalar becomes 0.
            long newLoginTrial = -1;
            if (entity != null)
            {
                // An Id above zero updates the existing row; a new LoginTrial with Id 0, or a
                // negative Id, is inserted.
                if (entity.Id > 0)
                {
                    var parameters = WrapeObjectUpdate(entity);
                    object result = DataAccessDapper.ExecuteScalar(false, Procedures.solranex_LoginTrialsUpdate.ToString(), parameters);
                    newLoginTrial = Convert.ToInt64(result);
                }
                else
                {
                    var parameters = WrapeObjectInsert(entity);
                    object result = DataAccessDapper.ExecuteScalar(false, Procedures.solranex_LoginTrialsInsert.ToString(), parameters);
                    newLoginTrial = Convert.ToInt64(result);
                }
            }
            return newLoginTrial;
        }

        private static DynamicParameters WrapeObjectUpdate(LoginTrial objectModel)
        {
            DynamicParameters p = new DynamicParameters();
            p.Add(Id, objectModel.Id);
            p.Add(UserId, objectModel.UserId);
            p.Add(LastLoginDate, objectModel.LastLoginDate);
            p.Add(TrialCount, objectModel.TrialCount);
            return p;
        }

        private static DynamicParameters WrapeObjectInsert(LoginTrial objectModel)
        {
            // Id is left out, so the insert procedure receives only the three data values.
            DynamicParameters p = new DynamicParameters();
            p.Add(UserId, objectModel.UserId);
            p.Add(LastLoginDate, objectModel.LastLoginDate);
            p.Add(TrialCount, objectModel.TrialCount);
            return p;
        }
    }
}
