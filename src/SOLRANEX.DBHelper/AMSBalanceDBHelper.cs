/*
 * Builds Dapper parameter sets for AMS balance records and runs the matching stored procedures
 * through DataAccessDapper. It reads rows by merchant reference with an optional parent id, saves
 * by inserting or updating depending on AMSBalanceId, runs a balance update flagged as migration,
 * and runs a batch procedure that returns rows. Both update paths build their parameters through
 * WrapeObjectUpdate, and each call starts with fresh DynamicParameters.
 */
using Common.Constants;
using Common.DbPropertyLayer;
using Common.Exceptions;
using Common.Exceptions.Messages.Common;
using SOLRANEX.Data;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using Dapper;

namespace SOLRANEX.DBHelper
{
    public class AMSBalanceDBHelper
    {
        static string AMSBalanceId = "@AMSBalanceId";
        static string MerchantRefID = "@MerchantRefID";
        static string Balance = "@Balance";
        static string TrxnNetAmount = "@TrxnNetAmount";
        static string MaxBalanceLimit = "@MaxBalanceLimit";
        static string LastUpdateDate = "@LastUpdateDate";
        static string IsMigrate = "@IsMigrate";

        /// <summary>
        /// A call with only a merchant id binds here rather than to the list overload, because C#
        /// prefers the candidate that needs no default argument filled in; ParentId is sent as
        /// null.
        /// </summary>
        public static AMSBalance GetMerchantAMSBalance(long merchantRefID)
        {
            DynamicParameters p = new DynamicParameters();
            p.Add("@MerchantRefID", merchantRefID);
            p.Add("@ParentId", null);
            AMSBalance AMSBalance = DataAccessDapper.SelectSingleObject<AMSBalance>(true, Procedures.solranex_AMSBalanceSelectByMerchantRefId.ToString(), p);
            return AMSBalance;
        }
        /// <summary>
        /// Passing a parent id, or an explicit null, selects this overload, which returns every row
        /// the same procedure yields.
        /// </summary>
        public static List<AMSBalance> GetMerchantAMSBalance(long merchantRefID, long? parentId = null)
        {
            DynamicParameters p = new DynamicParameters();
            p.Add("@MerchantRefID", merchantRefID);
            p.Add("@ParentId", parentId);
            List<AMSBalance> amsBalances = DataAccessDapper.SelectList<AMSBalance>(true, Procedures.solranex_AMSBalanceSelectByMerchantRefId.ToString(), p);
            return amsBalances;
        }
        public static long SaveAMSBalance(AMSBalance entity, long? trxnNetAmount)
        {
            long lastId = -1;
            if (entity != null)
            {
                // A positive id means the row already exists; zero or a negative id goes to
                // insert. A null entity skips both branches and returns -1.
                if (entity.AMSBalanceId > 0)
                {
                    // Balance is zeroed on the caller's own object before sending, so after an
                    // update the entity no longer holds its earlier balance.
                    entity.Balance = 0;
                    DynamicParameters objParam = WrapeObjectUpdate(entity, trxnNetAmount, false);
                    object val = DataAccessDapper.ExecuteScalar(false, Procedures.solranex_AMSBalanceUpdate.ToString(), objParam);
                    lastId = Convert.ToInt64(val);
                }
                else
                {
                    DynamicParameters objParam = WrapeObjectInsert(entity);
                    object val = DataAccessDapper.ExecuteScalar(false, Procedures.solranex_AMSBalanceInsert.ToString(), objParam);
                    lastId = Convert.ToInt64(val);
                }
            }
            return lastId;
        }
        public static Int64 UpdateBalance(AMSBalance entity)
        {
            // Unlike SaveAMSBalance, the entity's Balance is sent unchanged, the net amount is
            // fixed at 0 and IsMigrate is true.
            DynamicParameters objParam = WrapeObjectUpdate(entity, 0, true);
            object val = DataAccessDapper.ExecuteScalar(false, Procedures.solranex_AMSBalanceUpdate.ToString(), objParam);
            return Convert.ToInt64(val);
        }
        public static List<AMSBalance> UpdateAMSBalanceListByBatchId(long BatchID)
        {
            DynamicParameters p = new DynamicParameters();
            p.Add("@BatchID", BatchID);
            var amsBalances = DataAccessDapper.SelectList<AMSBalance>(true, Procedures.solranex_UpdateAMSBalanceList.ToString(), p);
            return amsBalances;
        }
        private static DynamicParameters WrapeObjectUpdate(AMSBalance objectModel, long? trxnNetAmount, bool isMigrate)
        {
            DynamicParameters p = new DynamicParameters();
            // A null net amount becomes 0, so the procedure always receives a value. The update
            // parameters carry MerchantRefID but no AMSBalanceId.
            p.Add(TrxnNetAmount, trxnNetAmount ?? 0);
            // Stamped with local server time at the moment of the call, not taken from the entity.
            p.Add(LastUpdateDate, DateTime.Now);
            p.Add(MerchantRefID, objectModel.MerchantRefID);
            p.Add(MaxBalanceLimit, objectModel.MaxBalanceLimit);
            p.Add(Balance, objectModel.Balance);
            p.Add(IsMigrate, isMigrate);
            return p;
        }
        private static DynamicParameters WrapeObjectInsert(AMSBalance objectModel)
        {
            DynamicParameters p = new DynamicParameters();
            p.Add(Balance, objectModel.Balance);
            p.Add(LastUpdateDate, DateTime.Now);
            p.Add(MerchantRefID, objectModel.MerchantRefID);
            p.Add(MaxBalanceLimit, objectModel.MaxBalanceLimit);
            return p;
        }
    }
}
