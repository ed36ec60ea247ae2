/*
 * Loads the membership record of one user by id through a stored procedure, passing the id as
 * @UserId.
 */
using System;
using SOLRANEX.Data;
using Common.Constants;
using Common.DbPropertyLayer;
using Dapper;

namespace SOLRANEX.DBHelper
{
    public class webpages_MembershipDBHelper
    {
        #region webpages_Membership

        public static WebPagesMembership Getwebpages_Membership(int userId)
        {
            DynamicParameters p = new DynamicParameters();
            p.Add(UserId, userId);

            WebPagesMembership obj = DataAccessDapper.SelectSingleObject<WebPagesMembership>(true, Procedures.solranex_webpages_MembershipSelect.ToString(), p);
            return obj;
        }

        /// <summary>
        /// Declared after its use, but static field initializers still run before the method is
        /// first called.
        /// </summary>
        private static string UserId = "@" + "UserId";

        #endregion
    }
}
