/*
 * Reads one EPGAccount by id through one select procedure.
 */
using System;
using SOLRANEX.Data;
using Common.Constants;
using Common.DbPropertyLayer;
using Dapper;

namespace SOLRANEX.DBHelper
{
    public class EPGAccountDBHelper
    {
        #region EPGAccount

        public static EPGAccount GetEPGAccount(long id)
        {
            DynamicParameters p = new DynamicParameters();
            p.Add(Id, id);

            EPGAccount obj = DataAccessDapper.SelectSingleObject<EPGAccount>(true, Procedures.solranex_EPGAccountSelect.ToString(), p);
            return obj;
        }

        /// <summary>
        /// Declared after its use, but static initializers still finish before GetEPGAccount first
        /// reads it.
        /// </summary>
        private static string Id = "@" + "Id";

        #endregion
    }
}
