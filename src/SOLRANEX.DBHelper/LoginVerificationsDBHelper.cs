/*
 * Saves login verification records and runs a check procedure for a user, code and server time.
 * The check sends those three values to a stored procedure and returns what
 * DataAccessDapper.CheckExists reports for it. SaveLoginVerifications picks update or insert from
 * the entity's Id, with two private wrappers building the write parameters from the shared static
 * name fields.
 */
using Common.Constants;
using Common.DbPropertyLayer;
using Dapper;
using SOLRANEX.Data;
using System;

namespace SOLRANEX.DBHelper
{
    public class LoginVerificationsDBHelper
    {
        static string Id = "@Id";
        static string UserId = "@UserId";
        static string Message = "@Message";
        static string VerifactionCode = "@VerifactionCode";
        static string Date = "@Date";
        static string Time = "@Time";
        static string ExpiryTime = "@ExpiryTime";

        /// <summary>
        /// The comparison time comes from the caller's serverDateTime rather than a clock read
        /// here, so callers decide which time the procedure checks against.
        /// </summary>
        public static bool CheckIfLoginVerfictinCodeExpired(int userId, string code, DateTime serverDateTime)
        {

            DynamicParameters parameters = new DynamicParameters();
            // These names are literal strings, not the static fields, and must match the check
            // procedure's own parameter names, including @VerificationCode and @ServerDateTime,
            // which no field holds.
            parameters.Add("@userId", userId);
            parameters.Add("@VerificationCode", code);
            parameters.Add("@ServerDateTime", serverDateTime);


            var result = DataAccessDapper.CheckExists(true, Procedures.solranex_CheckLoginVerficationCode.ToString(), parameters);


            return result;
        }

        public static long SaveLoginVerifications(LoginVerification entity)
        {
            // Stays -1 when entity is null and no procedure runs; otherwise it takes the scalar
            // result converted with Convert.ToInt64, where a null scalar gives 0.
            long newLoginVerifications = -1;
            if (entity != null)
            {
                // Id above zero selects the update procedure; Id 0, as on a new LoginVerification,
                // or a negative Id selects insert.
                if (entity.Id > 0)
                {
                    var parameters = WrapeObjectUpdate(entity);
                    object result = DataAccessDapper.ExecuteScalar(false, Procedures.solranex_LoginVerificationsUpdate.ToString(), parameters);
                    newLoginVerifications = Convert.ToInt64(result);
                }
                else
                {
                    var parameters = WrapeObjectInsert(entity);
                    object result = DataAccessDapper.ExecuteScalar(false, Procedures.solranex_LoginVerificationsInsert.ToString(), parameters);
                    newLoginVerifications = Convert.ToInt64(result);
                }
            }
            return newLoginVerifications;
        }

        private static DynamicParameters WrapeObjectUpdate(LoginVerification objectModel)
        {
            DynamicParameters p = new DynamicParameters();
            p.Add(Id, objectModel.Id);
            p.Add(UserId, objectModel.UserId);
            p.Add(Message, objectModel.Message);
            p.Add(VerifactionCode, objectModel.VerifactionCode);
            p.Add(Date, objectModel.Date);
            p.Add(Time, objectModel.Time);
            p.Add(ExpiryTime, objectModel.ExpiryTime);
            return p;
        }

        private static DynamicParameters WrapeObjectInsert(LoginVerification objectModel)
        {
            DynamicParameters p = new DynamicParameters();
            // Id is omitted for inserts; Date, Time and ExpiryTime travel as three separate
            // parameters.
            p.Add(UserId, objectModel.UserId);
            p.Add(Message, objectModel.Message);
            p.Add(VerifactionCode, objectModel.VerifactionCode);
            p.Add(Date, objectModel.Date);
            p.Add(Time, objectModel.Time);
            p.Add(ExpiryTime, objectModel.ExpiryTime);
            return p;
        }
    }
}
