/*
 * Reads, saves and deletes TahweelScheme rows through DataAccessDapper and stored procedures named
 * in Common.Constants.Procedures, and each method fills a Dapper DynamicParameters set first. A
 * scheme can be fetched by its own id or by bank id, and it can be deleted only by bank id.
 * SaveTahweelScheme picks update or insert from the entity's Id. Its private wrappers map
 * properties onto the "@"-prefixed names in the static fields.
 */
using Common.DbPropertyLayer;
using Dapper;
using SOLRANEX.Data;
using System;

namespace SOLRANEX.DBHelper
{
    public class TahweelSchemeDBHelper
    {
        #region TahweelScheme

        public static TahweelScheme GetTahweelScheme(long id)
        {
            DynamicParameters p = new DynamicParameters();

            p.Add("@Id", id);

            TahweelScheme obj = DataAccessDapper.SelectSingleObject<TahweelScheme>(true, Common.Constants.Procedures.solranex_TahweelSchemeSelect.ToString(), p);

            return obj;
        }

        public static TahweelScheme GetTahweelSchemeByBankId(long bankId)
        {
            DynamicParameters p = new DynamicParameters();

            p.Add("@BankId", bankId);

            TahweelScheme obj = DataAccessDapper.SelectSingleObject<TahweelScheme>(true, Common.Constants.Procedures.solranex_TahweelSchemeSelectByBankId.ToString(), p);

            return obj;
        }

        /// <summary>
        /// A null entity returns -1 with no database call. An Id above zero runs the update
        /// procedure and anything else runs the insert, and the procedure's scalar is converted to
        /// long as the result.
        /// </summary>
        public static long SaveTahweelScheme(TahweelScheme entity)
        {
            long result = -1;
            if (entity != null)
            {
                if (entity.Id > 0)
                {
                    DynamicParameters p = WrapeObjectUpdate(entity);

                    var obj = DataAccessDapper.ExecuteScalar(false, Common.Constants.Procedures.solranex_TahweelSchemeUpdate.ToString(), p);
                    result = Convert.ToInt64(obj);
                }
                else
                {
                    DynamicParameters p = WrapeObjectInsert(entity);

                    var obj = DataAccessDapper.ExecuteScalar(false, Common.Constants.Procedures.solranex_TahweelSchemeInsert.ToString(), p);
                    result = Convert.ToInt64(obj);
                }
            }

            return result;
        }

        public static bool DeleteTahweelSchemeByBankId(long bankId)
        {
            DynamicParameters p = new DynamicParameters();

            p.Add("@CubeBankId", bankId);

            var obj = DataAccessDapper.ExecuteNoneQuery(false, Common.Constants.Procedures.solranex_TahweelSchemeDeleteByBankId.ToString(), p);

            return obj;
        }

        #region IBaseObject

        /// <summary>
        /// Update and insert send the same six scheme fields, including the ZMKKey value. The
        /// update set only adds Id to identify the row.
        /// </summary>
        private static DynamicParameters WrapeObjectUpdate(TahweelScheme objectModel)
        {
            DynamicParameters p = new DynamicParameters();

            p.Add(Id, objectModel.Id);
            p.Add(CubeBankId, objectModel.CubeBankId);
            p.Add(TahweelBankId, objectModel.TahweelBankId);
            p.Add(TahweelSchemeId, objectModel.TahweelSchemeId);
            p.Add(TahweelSchemeName, objectModel.TahweelSchemeName);
            p.Add(SchemeClientId, objectModel.SchemeClientId);
            p.Add(ZMKKey, objectModel.ZMKKey);

            return p;
        }
        private static DynamicParameters WrapeObjectInsert(TahweelScheme objectModel)
        {
            DynamicParameters p = new DynamicParameters();

            p.Add(CubeBankId, objectModel.CubeBankId);
            p.Add(TahweelBankId, objectModel.TahweelBankId);
            p.Add(TahweelSchemeId, objectModel.TahweelSchemeId);
            p.Add(TahweelSchemeName, objectModel.TahweelSchemeName);
            p.Add(SchemeClientId, objectModel.SchemeClientId);
            p.Add(ZMKKey, objectModel.ZMKKey);

            return p;
        }

        #endregion


        /// <summary>
        /// Parameter-name strings shared by both wrappers. Each must match a parameter of the
        /// update and insert procedures.
        /// </summary>
        private static string Id = "@" + "Id";
        private static string CubeBankId = "@" + "CubeBankId";
        private static string TahweelBankId = "@" + "TahweelBankId";
        private static string TahweelSchemeId = "@" + "TahweelSchemeId";
        private static string TahweelSchemeName = "@" + "TahweelSchemeName";
        private static string SchemeClientId = "@" + "SchemeClientId";
        private static string ZMKKey = "@" + "ZMKKey";

        #endregion
    }
}
