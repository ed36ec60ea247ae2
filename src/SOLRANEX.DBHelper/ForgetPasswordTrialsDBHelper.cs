/*
 * Reads and writes forgot-password OTP trial records through stored procedures. Each call builds a
 * Dapper DynamicParameters set and hands it to DataAccessDapper, naming the procedure by a
 * Procedures enum member. The public string fields serve as parameter names on the save path,
 * while the lookups write their names inline with an @ prefix. Save chooses update or insert from
 * the entity's Id, and the lookups are independent of each other, so no call order is needed.
 */
using System;
using System.Collections.Generic;
using Common.Constants;
using Common.DbPropertyLayer;
using SOLRANEX.Data;
using Dapper;

namespace SOLRANEX.DBHelper
{
    public class ForgetPasswordTrialsDBHelper
    {
        #region Fields
        /// <summary>
        /// These are public, non-readonly static fields, so any code can reassign one and every
        /// later save would send the new parameter name.
        /// </summary>
        public static string Id = "Id";
        public static string UserName = "UserName";
        public static string DateTimeCreated = "DateTimeCreated";
        public static string UserMobileNumber = "UserMobileNumber";
        public static string OtpCode = "OtpCode";
        #endregion

        #region Wrape objects

        /// <summary>
        /// This wrapper serves both the insert and the update branch, so Id is always sent; on
        /// insert it carries whatever Id the entity holds, zero or negative.
        /// </summary>
        private static DynamicParameters WrapeObjectInsert(ForgetPasswordTrialsAccounts objectModel)
        {
            DynamicParameters _params = new DynamicParameters();
            _params.Add(Id, objectModel.Id);
            _params.Add(UserName, objectModel.UserName);
            _params.Add(DateTimeCreated, objectModel.DateTimeCreated);
            _params.Add(UserMobileNumber, objectModel.UserMobileNumber);
            _params.Add(OtpCode, objectModel.OtpCode);
            return _params;
        }

        #endregion

        #region Get ForgetPasswordTrials Accounts
        public static ForgetPasswordTrialsAccounts GetForgetPasswordTrialsAccountById(long Id)
        {
            DynamicParameters parameters = new DynamicParameters();
            parameters.Add("@Id", Id);
            // Enum ToString yields the member name, so the procedure called is literally
            // solranex_ForgetPasswordTrialsSelect.
            var objModel = DataAccessDapper.SelectSingleObject<ForgetPasswordTrialsAccounts>(true, Procedures.solranex_ForgetPasswordTrialsSelect.ToString(), parameters);
            return objModel;
        }

        #region Get Forget Password Trials Accounts

        public static List<ForgetPasswordTrialsAccounts> GetAllForgetPasswordTrialsAccounts()
        {

            DynamicParameters parameters = new DynamicParameters();
            // Reuses the by-Id select procedure with a null Id and reads the returned rows as a
            // list instead of a single object.
            parameters.Add("@Id", null);
            var objModel = DataAccessDapper.SelectList<ForgetPasswordTrialsAccounts>(true, Procedures.solranex_ForgetPasswordTrialsSelect.ToString(), parameters);
            return objModel;
        }
        #endregion

        #endregion


        #region Save Forget Password Trials Account

        public static long SaveForgetPasswordTrialsAccount(ForgetPasswordTrialsAccounts entity)
        {
            // -1 survives only for a null entity; otherwise the result is the procedure's scalar.
            long result = -1;
            if (entity != null)
            {
                // An Id above zero takes the update procedure; 0 or any negative Id takes the
                // insert procedure. For example, Id 7 updates and Id 0 inserts.
                if (entity.Id > 0)
                {
                    DynamicParameters parameters = WrapeObjectInsert(entity);
                    object value = DataAccessDapper.ExecuteScalar(false, Procedures.solranex_ForgetPasswordTrialsUpdate.ToString(), parameters);
                    // Convert.ToInt64 turns a null scalar into 0, so a procedure that returns
                    // nothing gives 0 rather than -1.
                    result = Convert.ToInt64(value);
                }
                else
                {
                    DynamicParameters parameters = WrapeObjectInsert(entity);
                    object value = DataAccessDapper.ExecuteScalar(false, Procedures.solranex_ForgetPasswordTrialsInsert.ToString(), parameters);
                    result = Convert.ToInt64(value);
                }
            }
            return result;
        }
        #endregion

        #region Get ForgetPasswordTrials Account By UserName
        public static ForgetPasswordTrialsAccounts GetForgetPasswordTrialsAccountByUserName(string UserName)
        {
            DynamicParameters parameters = new DynamicParameters();
            parameters.Add("@UserName", UserName);
            // The procedure named here is solranex_CheckForgetPasswordOtpDateCreatedByUserName,
            // and its result maps to one ForgetPasswordTrialsAccounts.
            var objModel = DataAccessDapper.SelectSingleObject<ForgetPasswordTrialsAccounts>(true, Procedures.solranex_CheckForgetPasswordOtpDateCreatedByUserName.ToString(), parameters);
            return objModel;
        }
        #endregion

        #region Get ForgetPasswordTrials Account By UserName and Otp
        public static ForgetPasswordTrialsAccounts CheckForgetPasswordOtp(string UserName, long code)
        {
            DynamicParameters parameters = new DynamicParameters();
            parameters.Add("@UserName", UserName);
            // The code is bound as a long, so leading zeros a user may have typed are not part of
            // the value sent; for example, 0123 arrives as 123.
            parameters.Add("@OtpCode", code);
            var objModel = DataAccessDapper.SelectSingleObject<ForgetPasswordTrialsAccounts>(true, Procedures.solranex_CheckForgetPasswordOtp.ToString(), parameters);
            return objModel;
        }
        #endregion


    }
}
