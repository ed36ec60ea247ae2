/*
 * Reads, deletes and saves MPGS account rows through the stored procedures named in Procedures.
 * Each method packs its arguments into Dapper DynamicParameters and hands them to
 * DataAccessDapper. SaveMPGSAccount picks update or insert from the entity's Id and builds the
 * parameter set with WrapeObjectUpdate or WrapeObjectInsert. The two sets differ: the update never
 * sends BankHostId, and the insert never sends Id or IsDeleted. The static strings hold the
 * parameter names both builders share.
 */
using Common.DbPropertyLayer;
using Dapper;
using SOLRANEX.Data;
using System.Collections.Generic;
using static Common.Constants.Procedures;

namespace SOLRANEX.DBHelper
{
    public class MPGSAccountDBHelper
    {

        /// <summary>
        /// Parameter names used by the two builders; the lookup methods below pass the same names
        /// as string literals.
        /// </summary>
        static string Id = "@Id";
        static string UserName = "@UserName";
        static string Password = "@Password";
        static string URL = "@URL";
        static string MerchantName = "@MerchantName";
        static string MerchantRefID = "@MerchantRefID";
        static string IsDeleted = "@IsDeleted";
        static string BankHostId = "@BankHostId";
        static string IsSubMerchant = "@IsSubMerchant";

        public static MPGSAccount GetMPGSAccount(long id)
        {
            var p = new DynamicParameters();
            p.Add("@Id", id);

            var mpgsRouteDetail = DataAccessDapper.SelectSingleObject<MPGSAccount>(true, solranex_MPGSAccountSelect.ToString(), p);
            return mpgsRouteDetail;
        }


        public static List<MPGSAccountVM> GetMPGSAccountByMerchantRefId(long merchantRefId, long bankId)
        {
            var p = new DynamicParameters();
            p.Add("@MerchantRefId", merchantRefId);
            p.Add("@BankId", bankId);

            var mpgsRouteDetail = DataAccessDapper.SelectList<MPGSAccountVM>(true, solranex_MPGSAccountSelectByMerchantRefId.ToString(), p);
            return mpgsRouteDetail;
        }

        public static MPGSAccountVM GetMPGSAccountByMerchantRefIdTxn(long merchantRefId, long bankId, long? hostRefId = null)
        {
            var p = new DynamicParameters();
            p.Add("@MerchantRefId", merchantRefId);
            p.Add("@BankId", bankId);
            p.Add("@HostRefId", hostRefId);

            var mpgsRouteDetail = DataAccessDapper.SelectSingleObject<MPGSAccountVM>(true, solranex_MPGSAccountSelectByMerchantRefId_Trxn, p);
            return mpgsRouteDetail;
        }

        public static bool DeleteMPGSAccount(long id)
        {
            var p = new DynamicParameters();
            p.Add("@Id", id);
            return DataAccessDapper.ExecuteNoneQuery(false, solranex_MPGSAccountDelete.ToString(), p);
        }

        /// <summary>
        /// Returns -1 when entity is null, without calling the database. Otherwise it returns the
        /// chosen procedure's scalar converted to long; Convert.ToInt64 turns a null scalar into 0
        /// and throws on a non-numeric one.
        /// </summary>
        public static long SaveMPGSAccount(MPGSAccount entity)
        {
            long lastId = -1;
            if (entity != null)
            {
                // An Id of 0 or less counts as new, so a default-constructed entity is inserted.
                // For example, Id 7 runs the update procedure and Id 0 runs the insert.
                if (entity.Id > 0)
                {
                    var p = WrapeObjectUpdate(entity);
                    object o = DataAccessDapper.ExecuteScalar(false, solranex_MPGSAccountUpdate.ToString(), p);
                    lastId = System.Convert.ToInt64(o);
                }
                else
                {

                    var p = WrapeObjectInsert(entity);
                    object o = DataAccessDapper.ExecuteScalar(false, solranex_MPGSAccountInsert.ToString(), p);
                    lastId = System.Convert.ToInt64(o);
                }
            }
            return lastId;
        }

        /// <summary>
        /// Carries Id, IsDeleted and the editable fields but not BankHostId, so the update
        /// procedure gets no bank host value from this call.
        /// </summary>
        private static DynamicParameters WrapeObjectUpdate(MPGSAccount objectModel)
        {
            var p = new DynamicParameters();
            p.Add(Id, objectModel.Id);
            p.Add(UserName, objectModel.UserName);
            p.Add(Password, objectModel.Password);
            p.Add(URL, objectModel.URL);
            p.Add(MerchantName, objectModel.MerchantName);
            p.Add(MerchantRefID, objectModel.MerchantRefId);
            p.Add(IsDeleted, objectModel.IsDeleted);
            p.Add(IsSubMerchant, objectModel.IsSubMerchant);
            return p;
        }

        /// <summary>
        /// Omits Id and IsDeleted, so the insert procedure receives only the descriptive fields
        /// plus BankHostId.
        /// </summary>
        private static DynamicParameters WrapeObjectInsert(MPGSAccount objectModel)
        {
            var p = new DynamicParameters();
            p.Add(UserName, objectModel.UserName);
            p.Add(Password, objectModel.Password);
            p.Add(URL, objectModel.URL);
            p.Add(MerchantName, objectModel.MerchantName);
            p.Add(MerchantRefID, objectModel.MerchantRefId);
            p.Add(BankHostId, objectModel.BankHostId);
            p.Add(IsSubMerchant, objectModel.IsSubMerchant);
            return p;
        }

    }
}
