/*
 * Loads and saves MasterVisaAccount rows through stored procedures, with parameters built in
 * Dapper DynamicParameters. SaveMasterVisaAccount inserts when Id is 0 or less and updates
 * otherwise. It uses WrapeObjectInsert or WrapeObjectUpdate, which share the parameter-name fields
 * and differ only in whether @Id is sent.
 */
using Common.DbPropertyLayer;
using Dapper;
using SOLRANEX.Data;
using static Common.Constants.Procedures;

namespace SOLRANEX.DBHelper
{
    public class MasterVisaAccountDBHelper
    {
        static string Id = "@Id";
        static string AccountId = "@AccountId";
        static string MerchantAccountId = "@MerchantAccountId";
        static string IsMerchant = "@IsMerchant";

        public static MasterVisaAccount GetMasterVisaAccount(long id)
        {
            var p = new DynamicParameters();
            p.Add("@Id", id);

            var masterVisaDetail = DataAccessDapper.SelectSingleObject<MasterVisaAccount>(true, solranex_MasterVisaccountSelect.ToString(), p);
            return masterVisaDetail;
        }

        /// <summary>
        /// Returns -1 for a null entity and makes no database call. Otherwise it returns the
        /// procedure's scalar as a long; a null scalar converts to 0 and a non-numeric one throws.
        /// </summary>
        public static long SaveMasterVisaAccount(MasterVisaAccount entity)
        {
            long lastId = -1;
            if (entity != null)
            {
                // For example, Id 4 goes to the update procedure with @Id 4, while Id 0 or -1 goes
                // to the insert with no @Id.
                if (entity.Id > 0)
                {
                    var p = WrapeObjectUpdate(entity);
                    object o = DataAccessDapper.ExecuteScalar(false, solranex_MasterVisaAccountUpdate.ToString(), p);
                    lastId = System.Convert.ToInt64(o);
                }
                else
                {

                    var p = WrapeObjectInsert(entity);
                    object o = DataAccessDapper.ExecuteScalar(false, solranex_MasterVisaAccountInsert.ToString(), p);
                    lastId = System.Convert.ToInt64(o);
                }
            }
            return lastId;
        }

        private static DynamicParameters WrapeObjectUpdate(MasterVisaAccount objectModel)
        {
            var p = new DynamicParameters();
            p.Add(Id, objectModel.Id);
            p.Add(AccountId, objectModel.AccountId);
            p.Add(MerchantAccountId, objectModel.MerchantAccountId);
            p.Add(IsMerchant, objectModel.IsMerchant);
            return p;
        }

        private static DynamicParameters WrapeObjectInsert(MasterVisaAccount objectModel)
        {
            var p = new DynamicParameters();
            p.Add(AccountId, objectModel.AccountId);
            p.Add(MerchantAccountId, objectModel.MerchantAccountId);
            p.Add(IsMerchant, objectModel.IsMerchant);


            return p;
        }


    }
}
