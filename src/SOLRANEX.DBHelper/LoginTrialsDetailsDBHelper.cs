/*
 * Wraps stored procedures for a user's login-trial rows. It can read the rows recorded within a
 * given number of recent minutes, reset them by user id, or insert a new row. Each method builds
 * Dapper DynamicParameters and hands them to DataAccessDapper along with a procedure name taken
 * from Procedures.
 */
namespace SOLRANEX.DBHelper
{
    using System;
    using System.Collections.Generic;
    using Common.Constants;
    using Common.DbPropertyLayer;
    using SOLRANEX.Data;
    using Dapper;

    public class LoginTrialsDetailsDBHelper
    {
        /// <summary>
        /// Parameter names shared by WrapeObjectInsert; the select and reset methods write their
        /// parameter names as literals instead.
        /// </summary>
        private static string
            Id = "@Id",
            UserId = "@UserId",
            DateTime = "@DateTime",
            IpAddress = "@IpAddress",
            Notes = "@Notes";

        public static List<Common.DbPropertyLayer.LoginTrialsDetails> GetLoginTrialDetailsByUserLoginTrialForLastMinutes(long id, int usersLoginTrialForLastMinutes)
        {
            DynamicParameters p = new DynamicParameters();
            p.Add("@UserId", id);
            p.Add("@LastMinutes", usersLoginTrialForLastMinutes);

            var res = DataAccessDapper.SelectList<Common.DbPropertyLayer.LoginTrialsDetails>(true, Procedures.solranex_LoginTrialsDetailsSelectByUserId.ToString(), p);

            return res;
        }

        public static bool RestUserLoginTrialDetailsByUserId(long id)
        {
            DynamicParameters p = new DynamicParameters();
            p.Add("@UserId", id);
           
            var status = DataAccessDapper.ExecuteNoneQuery(false, Procedures.solranex_RestUserLoginTrialDetailsByUserId.ToString(), p);
            return status;
        }



        /// <summary>
        /// No null check happens here, so a null entity throws NullReferenceException when
        /// WrapeObjectInsert reads its properties.
        /// </summary>
        public static long Save(Common.DbPropertyLayer.LoginTrialsDetails entity)
        {
            long res = -1;

            
            var p = WrapeObjectInsert(entity);
            var rs = DataAccessDapper.ExecuteScalar(false, Procedures.solranex_LoginTrialsDetailsInsert.ToString(), p);
            // Convert.ToInt64 turns a null scalar into 0. The initial -1 is overwritten on every
            // path that returns.
            res = Convert.ToInt64(rs);
            

            return res;
        }

        #region Wrapers

       

        private static DynamicParameters WrapeObjectInsert(Common.DbPropertyLayer.LoginTrialsDetails objectModel)
        {
            DynamicParameters p = new DynamicParameters();

            p.Add(UserId, objectModel.UserId);
            p.Add(DateTime, objectModel.DateTime);
            p.Add(IpAddress, objectModel.IpAddress);
            p.Add(Notes, objectModel.Notes);

            return p;
        }


        #endregion


    }
}
