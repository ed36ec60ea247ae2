/*
 * Looks up application version rows for a theme name through two stored procedures and returns
 * only the first row each one produces.
 */
using Common.Constants;
using Common.DbPropertyLayer;
using Dapper;
using SOLRANEX.Data;
using System.Linq;

namespace SOLRANEX.DBHelper
{
    public class AppVersionDBHelper
    {
        /// <summary>
        /// Which row counts as last is decided by the procedure's result order. Only the first
        /// returned row is kept, and an empty result yields the default value (null for a class).
        /// </summary>
        public static AppVersion GetLastAppVersion(string themeName)
        {
            DynamicParameters p = new DynamicParameters();
            p.Add("@ThemeName", themeName);
            var list = DataAccessDapper.SelectList<AppVersion>(true, Procedures.solranex_AppVersionSelectLast.ToString(), p);
            return list.ToList().FirstOrDefault();
        }

        /// <summary>
        /// Filters by both version string and theme. If several rows match, all but the first are
        /// discarded.
        /// </summary>
        public static AppVersion GetAppVersionByVersion(string versionNo, string themeName)
        {
            DynamicParameters p = new DynamicParameters();
            p.Add("@AppVersion", versionNo);
            p.Add("@ThemeName", themeName);
            var list = DataAccessDapper.SelectList<AppVersion>(true, Procedures.solranex_AppVersionSelectByVersion.ToString(), p);

            return list.ToList().FirstOrDefault();
        }
    }
}
