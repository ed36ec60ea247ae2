/*
 * Wraps the stored procedures that change and read merchant shadow balances. They apply a
 * transaction amount, update account type and limit, migrate balances in, check whether
 * transactions are running, and read balances singly, by batch, or as a paged negative-balance
 * list. Methods that expect one row still read a list and keep its first element, so an empty
 * result comes back as the type's default value. Parameter names are written inline, and every
 * call builds fresh DynamicParameters.
 */
using Dapper;
using System;
using System.Collections.Generic;
using System.Linq;
using SOLRANEX.Data;
using Common.Message.Framework.core;
using Common.Message.Framework.UserManagement;
using Common.Message.Framework.AuditLog;
using Common.DbPropertyLayer;
using Common.Exceptions;
using Common.Constants;
using Common.Exceptions.Messages.Common;
using Common.Message;
using Common.Message.MerchantMessages;
using System.Data.SqlClient;

namespace SOLRANEX.DBHelper
{
    public class ShadowBalanceDBHelper
    {
        static string MerchantRefId = "@MerchantRefId";
        static string TrxnAmount = "@TrxnAmount";
        static string TrxnAction = "@TrxnAction";
        static string MethodId = "@MethodId";
        static string TrxnNetAmount = "@TrxnNetAmount";
        public static UpdateShadowBalance UpdateShadowBalance(ShadowBalanceReq req)
        {
            DynamicParameters p = new DynamicParameters();
            p.Add("@MerchantRefId", req.MerchantRefId);
            p.Add("@TrxnAmount", req.TrxnAmount);
            p.Add("@TrxnAction", req.TrxnAction);
            p.Add("@MethodId", req.MethodId);
            p.Add("@TrxnNetAmount", req.TrxnNetAmount);
            p.Add("@CheckBalanceWithWithdrawal", req.CheckBalanceWithWithdrawal);
            p.Add("@ExcludeBalanceLimit", req.ExcludeBalanceLimit);
            p.Add("@TxnTypeId", req.TransactionType);
            p.Add("@OriginalTxnAmount", req.OriginalTrxnAmount);
            p.Add("@DecimalPlace", req.DecimalPlace);
            p.Add("@BankId", req.BankId);
            var apiBalanceMessages = DataAccessDapper.SelectList<UpdateShadowBalance>(false, Procedures.solranex_UpdateShadowBalance.ToString(), p);
            // Only the first returned row is kept; with no rows the result is the default, null
            // for a class.
            return apiBalanceMessages.ToList().FirstOrDefault();
        }
        public static ShadowBalance UpdateShadowBalanceMerchantData(long merchantRefId, int accType, decimal balanceLimit)
        {
            DynamicParameters p = new DynamicParameters();
            p.Add("@MerchantRefId", merchantRefId);
            p.Add("@AccType", accType);
            p.Add("@BalanceLimit", balanceLimit);
            var apiBalanceMessages = DataAccessDapper.SelectList<ShadowBalance>(false, Procedures.solranex_UpdateShadowBalanceMerchantData.ToString(), p);
            return apiBalanceMessages.ToList().FirstOrDefault();
        }
        /// <summary>
        /// Takes the merchant id as an int, unlike the long used by
        /// UpdateShadowBalanceMerchantData, and sends both current and booked balances alongside
        /// the limit.
        /// </summary>
        public static ShadowBalance MigrateShadowBalance(int merchantRefId, int accType, decimal balanceLimit, decimal currentBalance, decimal BookedBalance)
        {
            DynamicParameters p = new DynamicParameters();
            p.Add("@MerchantRefId", merchantRefId);
            p.Add("@AccType", accType);
            p.Add("@BalanceLimit", balanceLimit);
            p.Add("@CurrentBalance", currentBalance);
            p.Add("@BookedBalance", BookedBalance);
            var apiBalanceMessages = DataAccessDapper.SelectList<ShadowBalance>(false, Procedures.solranex_UpdateShadowBalanceMigration.ToString(), p);
            return apiBalanceMessages.ToList().FirstOrDefault();
        }
        /// <summary>
        /// Omitting bankId sends a null parameter. Convert.ToBoolean turns the scalar into a bool:
        /// null gives false, zero false, any nonzero number true, and DBNull throws.
        /// </summary>
        public static bool CheckRunningTrxn(long? bankId = null)
        {
            DynamicParameters p = new DynamicParameters();
            p.Add("@BankId", bankId);
            object val = DataAccessDapper.ExecuteScalar(true, Procedures.solranex_ShadowBalanceCheckRunningTrxn.ToString(), p);
            return Convert.ToBoolean(val);
        }
        /// <summary>
        /// The id is also int-typed here, and any rows after the first are dropped.
        /// </summary>
        public static ShadowBalance GetShadowBalance(int merchantRefId)
        {
            DynamicParameters p = new DynamicParameters();
            p.Add("@MerchantRefId", merchantRefId);
            var shadowBalances = DataAccessDapper.SelectList<ShadowBalance>(true, Procedures.solranex_GetShadowBalance.ToString(), p);
            return shadowBalances.ToList().FirstOrDefault();
        }
        public static List<ShadowBalance> UpdateShadowBalanceListByBatchId(long BatchID)
        {
            DynamicParameters p = new DynamicParameters();
            p.Add("@BatchID", BatchID);
            // Returns every row the procedure yields for the batch, unlike the single-row methods
            // above.
            var apiBalanceMessages = DataAccessDapper.SelectList<ShadowBalance>(true, Procedures.solranex_UpdateShadowBalanceList.ToString(), p);
            return apiBalanceMessages;
        }
        public static List<MerchantBalance> GetMerchantBalance(long merchantRefId)
        {
            DynamicParameters p = new DynamicParameters();
            p.Add("@MerchantRefId", merchantRefId);
            // Returns the full list, so a merchant with several balance rows gets all of them.
            var shadowBalances = DataAccessDapper.SelectList<MerchantBalance>(true, Procedures.solranex_GetMerchantBalance, p);
            return shadowBalances;
        }
        public static List<MerchantBalance> GetMerchantNegativeBalance(SearchMerchantNegativeBalanceReq request)
        {
            DynamicParameters p = new DynamicParameters();
            // Paging and sorting come from DisplayStart, DisplayLength, SortCol and SortDir, with
            // bank and merchant filters beside them. A null request throws before the call.
            p.Add("@DisplayLength", request.DisplayLength);
            p.Add("@DisplayStart", request.DisplayStart);
            p.Add("@SortCol", request.SortCol);
            p.Add("@SortDir", request.SortDir);
            p.Add("@BankId", request.BankId);
            p.Add("@MerchantRefId", request.MerchantRefId);
            List<MerchantBalance> balanceLists = DataAccessDapper.SelectList<MerchantBalance>(true, Procedures.solranex_GetMerchantNegativeBalance, p);
            return balanceLists;
        }
    }
}
