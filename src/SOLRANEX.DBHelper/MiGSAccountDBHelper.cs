/*
 * Reads, deletes and saves MiGSAccount rows by filling Dapper DynamicParameters and passing them,
 * with a stored-procedure name from Procedures, to DataAccessDapper. Lookups go by row id, or by
 * merchant reference plus bank with an optional host reference on the transaction path.
 * SaveMiGSAccount picks update or insert from the entity's Id. Both private wrappers map entity
 * properties onto the parameter names held in the static string fields at the end of the class, so
 * the wrappers and the procedures must agree on those names.
 */
using System;
using System.Collections.Generic;
using SOLRANEX.Data;
using Common.Constants;
using Common.Exceptions;
using Common.DbPropertyLayer;
using Dapper;
using Common.Message;
using SOLRANEX.Utilities;

namespace SOLRANEX.DBHelper
{
    public class MiGSAccountDBHelper
    {
        #region MiGSAccount

        public static MiGSAccount GetMiGSAccount(long id)
        {
            DynamicParameters p = new DynamicParameters();

            p.Add("@Id", id);

            MiGSAccount obj = DataAccessDapper.SelectSingleObject<MiGSAccount>(true, Procedures.solranex_MiGSAccountSelect.ToString(), p);

            return obj;
        }
        /// <summary>
        /// Returns every row the procedure yields for this merchant and bank pair, as view models
        /// rather than entities.
        /// </summary>
        public static List<MiGSAccountVM> GetMiGSAccountByMerchantRefId(long merchantRefId,long bankId)
        {
            DynamicParameters p = new DynamicParameters();

            p.Add("@MerchantRefId", merchantRefId);
            p.Add("@BankId", bankId);

            List<MiGSAccountVM> obj = DataAccessDapper.SelectList<MiGSAccountVM>(true, Procedures.solranex_MiGSAccountSelectByMerchantRefId, p);

            return obj;
        }

        public static MiGSAccountVM GetMiGSAccountByMerchantRefIdTxn(long merchantRefId, long bankId, long? hostRefId = null)
        {
            DynamicParameters p = new DynamicParameters();

            p.Add("@MerchantRefId", merchantRefId);
            p.Add("@BankId", bankId);
            p.Add("@HostRefId", hostRefId);

            MiGSAccountVM obj = DataAccessDapper.SelectSingleObject<MiGSAccountVM>(true, Procedures.solranex_MiGSAccountSelectByMerchantRefId_Trxn, p);

            return obj;
        }

        public static bool DeleteMiGSAccount(long id)
        {
            DynamicParameters p = new DynamicParameters();

            p.Add("@Id", id);

            var obj = DataAccessDapper.ExecuteNoneQuery(false, Procedures.solranex_MiGSAccountDelete.ToString(), p);

            return obj;
        }

        /// <summary>
        /// Returns -1 without a database call when entity is null. Otherwise the scalar from the
        /// update or insert procedure is converted to long, and Convert.ToInt64 turns a null scalar
        /// into 0.
        /// </summary>
        public static long SaveMiGSAccount(MiGSAccount entity)
        {
            long result = -1;
            if (entity != null)
            {
                // Any Id above zero is treated as an existing row. Zero or a negative Id falls to
                // the insert branch; for example, Id = 0 runs the insert procedure.
                if (entity.Id > 0)
                {
                    DynamicParameters p = WrapeObjectUpdate(entity);

                    var obj = DataAccessDapper.ExecuteScalar(false, Procedures.solranex_MiGSAccountUpdate.ToString(), p);
                    result = Convert.ToInt64(obj);
                }
                else
                {
                    DynamicParameters p = WrapeObjectInsert(entity);

                    var obj = DataAccessDapper.ExecuteScalar(false, Procedures.solranex_MiGSAccountInsert.ToString(), p);
                    result = Convert.ToInt64(obj);
                }
            }

            return result;
        }



        #region IBaseObject

        /// <summary>
        /// The update set carries Id and IsDeleted but not BankHostId, so the host bank value is
        /// sent only on insert.
        /// </summary>
        private static DynamicParameters WrapeObjectUpdate(MiGSAccount objectModel)
        {
            DynamicParameters p = new DynamicParameters();

            p.Add(Id, objectModel.Id);
            p.Add(AMAMerchantId, objectModel.AMAMerchantId);
            p.Add(AMAUser, objectModel.AMAUser);
            p.Add(AMAPassword, objectModel.AMAPassword);
            p.Add(AMAAccessCode, objectModel.AMAAccessCode);
            p.Add(AMASecretHashKey, objectModel.AMASecretHashKey);
            p.Add(MerchantRefID, objectModel.MerchantRefId);
            p.Add(IsDeleted, objectModel.IsDeleted);

            return p;
        }
        /// <summary>
        /// The insert set omits Id and IsDeleted, since the row does not exist yet, and adds
        /// BankHostId.
        /// </summary>
        private static DynamicParameters WrapeObjectInsert(MiGSAccount objectModel)
        {
            DynamicParameters p = new DynamicParameters();

            p.Add(AMAMerchantId, objectModel.AMAMerchantId);
            p.Add(AMAUser, objectModel.AMAUser);
            p.Add(AMAPassword, objectModel.AMAPassword);
            p.Add(AMAAccessCode, objectModel.AMAAccessCode);
            p.Add(AMASecretHashKey, objectModel.AMASecretHashKey);
            p.Add(MerchantRefID, objectModel.MerchantRefId);
            p.Add(BankHostId, objectModel.BankHostId);

            return p;
        }

        #endregion


        /// <summary>
        /// Parameter names shared by both wrappers, with the "@" prefix joined once at type
        /// initialization. Each string must match a parameter of the update or insert procedure.
        /// </summary>
        private static string Id = "@" + "Id";
        private static string AMAMerchantId = "@" + "AMAMerchantId";
        private static string AMAUser = "@" + "AMAUser";
        private static string AMAPassword = "@" + "AMAPassword";
        private static string AMAAccessCode = "@" + "AMAAccessCode";
        private static string AMASecretHashKey = "@" + "AMASecretHashKey";
        private static string MerchantRefID = "@" + "MerchantRefID";
        private static string IsDeleted = "@" + "IsDeleted";
        private static string BankHostId = "@" + "BankHostId";

        #endregion
    }
}
