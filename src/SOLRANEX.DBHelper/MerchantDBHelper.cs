/*
 * Reads merchants and their related rows through named procedures, and has one write that moves
 * merchant id references. Lookups go by merchant ref id, by merchant id, by acquirer id or name
 * within a bank, and by aggregator. The string-returning child id methods hand back the
 * procedure's scalar as text, or null. Parameter names come from the static fields, with a few
 * written as literals for values only one method sends.
 */
using System;
using System.Collections.Generic;
using Dapper;
using Common.DbPropertyLayer;
using Common.Constants;
using SOLRANEX.Data;

namespace SOLRANEX.DBHelper
{
    public class MerchantDBHelper
    {
        /// <summary>
        /// MerchantRefId and MerchantId are two keys: methods take the ref id as long, int or
        /// decimal, and the merchant id as decimal.
        /// </summary>
        private static String MerchantRefId = "@MerchantRefId";
        private static String MerchantId = "@MerchantId";
        private static String MerchantName = "@MerchantName";
        private static String AcquirerId = "@AcquirerId";
        private static String AggregatorId = "@AggregatorId";
        private static String BankId = "@BankId";
        private static String NodeId = "@NodeId";
        /// <summary>
        /// IncludeDeleted is sent as a bool; the two single-merchant reads default it to false,
        /// while GetAllCustomMerchants makes the caller choose.
        /// </summary>
        private static String IncludeDeleted = "@IncludeDeleted";

        public static Merchant GetMerchant(long merchantRefId, bool includeDeleted = false)
        {
            DynamicParameters p = new DynamicParameters();
            p.Add(MerchantRefId, merchantRefId);
            p.Add(IncludeDeleted, includeDeleted);
            Merchant merchant = DataAccessDapper.SelectSingleObject<Merchant>(true, Procedures.solranex_MerchantSelect.ToString(), p);
            return merchant;
        }

        /// <summary>The merchants as the cache keeps them.</summary>
        public static List<CachedMerchant> GetCachedMerchants()
        {
            // Takes no filter, so the whole cached set comes back in one call.
            return DataAccessDapper.SelectList<CachedMerchant>(true, Procedures.solranex_MerchantSelectCached.ToString());
        }

        public static Merchant GetMerchantByMerchantId(decimal merchantId, bool includeDeleted = false)
        {
            DynamicParameters p = new DynamicParameters();
            p.Add(MerchantId, merchantId);
            p.Add(IncludeDeleted, includeDeleted);
            Merchant merchant = DataAccessDapper.SelectSingleObject<Merchant>(true, Procedures.solranex_MerchantSelectByMerchantId.ToString(), p);
            return merchant;
        }

        /// <summary>
        /// Sends the acquirer id together with BankId, so the same acquirer id can be looked up for
        /// different banks.
        /// </summary>
        public static Merchant GetMerchantByAcquirerId(string acquirerId, long bankId)
        {
            DynamicParameters p = new DynamicParameters();
            p.Add(AcquirerId, acquirerId);
            p.Add(BankId, bankId);
            Merchant merchant = DataAccessDapper.SelectSingleObject<Merchant>(true, Procedures.solranex_MerchantSelectByAcquirerId.ToString(), p);
            return merchant;
        }

        /// <summary>
        /// Same pairing as the acquirer lookup: the name goes with BankId, not alone.
        /// </summary>
        public static Merchant GetMerchantByMerchantName(string merchantName, long bankId)
        {
            DynamicParameters p = new DynamicParameters();
            p.Add(MerchantName, merchantName);
            p.Add(BankId, bankId);
            Merchant merchant = DataAccessDapper.SelectSingleObject<Merchant>(true, Procedures.solranex_MerchantSelectByMerchantName.ToString(), p);
            return merchant;
        }

        /// <summary>
        /// Unlike the other Get methods, which return one Merchant, this returns a list for the
        /// aggregator.
        /// </summary>
        public static List<Merchant> GetMerchantByAggregatorId(decimal aggregatorId)
        {
            DynamicParameters p = new DynamicParameters();
            p.Add(AggregatorId, aggregatorId);
            List<Merchant> merchants = DataAccessDapper.SelectList<Merchant>(true, Procedures.solranex_MerchantSelectByAggregatorId.ToString(), p);
            return merchants;
        }

        public static List<CustomMerchant> GetAllCustomMerchants(bool includeDeleted)
        {
            DynamicParameters p = new DynamicParameters();
            p.Add(IncludeDeleted, includeDeleted);
            List<CustomMerchant> merchants = DataAccessDapper.SelectList<CustomMerchant>(true, Procedures.solranex_MerchantSelectAllCustom.ToString(), p);
            return merchants;
        }

        /// <summary>
        /// The merchant and its child merchants, as a comma separated list of merchant ref ids.
        /// </summary>
        public static string GetChildMerchantIds(decimal merchantRefId)
        {
            DynamicParameters p = new DynamicParameters();
            p.Add(MerchantRefId, merchantRefId);
            object ids = DataAccessDapper.ExecuteScalar(true, Procedures.solranex_MerchantSelectChildIds.ToString(), p);
            // A null or DBNull scalar becomes null rather than an empty string. Otherwise
            // Convert.ToString turns the value into text, so a stored "12,15" comes back as is.
            return ids == null || ids == DBNull.Value ? null : Convert.ToString(ids);
        }

        /// <summary>
        /// The aggregator merchant and the merchants under it, as a comma separated list of merchant ref ids.
        /// </summary>
        public static string GetChildMerchantAggregatorIds(int merchantRefId)
        {
            DynamicParameters p = new DynamicParameters();
            p.Add(MerchantRefId, merchantRefId);
            object ids = DataAccessDapper.ExecuteScalar(true, Procedures.solranex_MerchantSelectAggregatorChildIds.ToString(), p);
            // Same null and DBNull handling as GetChildMerchantIds, but the ref id arrives as an
            // int.
            return ids == null || ids == DBNull.Value ? null : Convert.ToString(ids);
        }

        /// <summary>
        /// Reads a column of ints as a list, rather than the joined string the scalar methods
        /// return.
        /// </summary>
        public static List<int> GetChildMerchantByMerchantRefId(int merchantRefId)
        {
            DynamicParameters p = new DynamicParameters();
            p.Add(MerchantRefId, merchantRefId);
            List<int> merchantRefIds = DataAccessDapper.SelectList<int>(true, Procedures.solranex_MerchantSelectChildRefIds.ToString(), p);
            return merchantRefIds;
        }

        /// <summary>
        /// Returns merchant ids as decimals, matching the decimal type MerchantId takes elsewhere
        /// in this class.
        /// </summary>
        public static List<decimal> GetSubMerchantIds(int merchantRefId)
        {
            DynamicParameters p = new DynamicParameters();
            p.Add(MerchantRefId, merchantRefId);
            List<decimal> merchantIds = DataAccessDapper.SelectList<decimal>(true, Procedures.solranex_MerchantSelectSubMerchantIds.ToString(), p);
            return merchantIds;
        }

        public static bool CheckFoundSubMerchantForAggregator(int aggregatorId)
        {
            DynamicParameters p = new DynamicParameters();
            p.Add(AggregatorId, aggregatorId);
            // The bool comes from CheckExists; the aggregator id is sent as an int here but as a
            // decimal in GetMerchantByAggregatorId.
            bool found = DataAccessDapper.CheckExists(true, Procedures.solranex_MerchantCheckAggregatorSubMerchant.ToString(), p);
            return found;
        }

        public static List<MerchantWithLimits> GetMerchantLimitByAggregatorId(int aggregatorId)
        {
            DynamicParameters p = new DynamicParameters();
            p.Add(AggregatorId, aggregatorId);
            List<MerchantWithLimits> merchants = DataAccessDapper.SelectList<MerchantWithLimits>(true, Procedures.solranex_MerchantLimitSelectByAggregatorId.ToString(), p);
            return merchants;
        }

        public static long GetCountMvisaAccountByBank(long bankId)
        {
            DynamicParameters p = new DynamicParameters();
            p.Add(BankId, bankId);
            object count = DataAccessDapper.ExecuteScalar(true, Procedures.solranex_MerchantCountmVisaAccountByBank.ToString(), p);
            // Convert.ToInt64 gives 0 for a null scalar and throws on DBNull.
            return Convert.ToInt64(count);
        }

        public static List<Merchant> GetTerminalAllowedMerchants(int nodeId)
        {
            DynamicParameters p = new DynamicParameters();
            p.Add(NodeId, nodeId);
            List<Merchant> merchants = DataAccessDapper.SelectList<Merchant>(true, Procedures.solranex_MerchantSelectByTerminalNodeId.ToString(), p);
            return merchants;
        }

        /// <summary>
        /// merchantRefId and merchantBranchId are both longs and are sent even when 0.
        /// </summary>
        public static List<MerchantTerminal> GetAssignedMerchantTerminals(long merchantRefId, TerminalTypes? terminalType, long merchantBranchId)
        {
            DynamicParameters p = new DynamicParameters();
            p.Add(MerchantRefId, merchantRefId);
            // The cast sends the enum's number, or null when no terminal type is given, so a
            // missing type still reaches the procedure as a parameter.
            p.Add("@TerminalTypeId", (int?)terminalType);
            p.Add("@MerchantBranchId", merchantBranchId);
            List<MerchantTerminal> terminals = DataAccessDapper.SelectList<MerchantTerminal>(true, Procedures.solranex_MerchantAssignedTerminals.ToString(), p);
            return terminals;
        }

        /// <summary>
        /// Merchants of the bank whose approved transactions in the period reach the threshold,
        /// counted in number of transactions (isCount) or in amount.
        /// </summary>
        public static long GetActiveMerchantCount(long bankId, DateTime dateFrom, DateTime dateTo, bool isCount, decimal threshold)
        {
            // All five values go to the procedure as given, and dateFrom and dateTo are not
            // checked for order here.
            DynamicParameters p = new DynamicParameters();
            p.Add(BankId, bankId);
            p.Add("@DateFrom", dateFrom);
            p.Add("@DateTo", dateTo);
            p.Add("@IsCount", isCount);
            p.Add("@Threshold", threshold);
            object count = DataAccessDapper.ExecuteScalar(true, Procedures.solranex_MerchantActiveCount.ToString(), p);
            // The count converts the same way as in GetCountMvisaAccountByBank: null gives 0 and
            // DBNull throws.
            return Convert.ToInt64(count);
        }

        /// <summary>
        /// Moves the rows that name a merchant by its merchant id from the old id to the new one.
        /// </summary>
        public static bool UpdateMerchantIdReferences(decimal oldMerchantId, decimal newMerchantId)
        {
            DynamicParameters p = new DynamicParameters();
            p.Add("@OldMerchantId", oldMerchantId);
            p.Add("@NewMerchantId", newMerchantId);
            // Both ids are sent, and nothing here checks that they differ or that the new one is
            // free; the bool is ExecuteNoneQuery's result.
            bool updated = DataAccessDapper.ExecuteNoneQuery(false, Procedures.solranex_MerchantUpdateMerchantIdReferences.ToString(), p);
            return updated;
        }

        /// <summary>The highest merchant id of a bank's merchants within a range (0 where it has none).</summary>
        public static decimal GetMaxMerchantId(long bankId, decimal merchantIdFrom, decimal merchantIdTo)
        {
            DynamicParameters p = new DynamicParameters();
            p.Add("@BankId", bankId);
            p.Add("@MerchantIdFrom", merchantIdFrom);
            p.Add("@MerchantIdTo", merchantIdTo);
            // Unlike the other reads in this class, this passes false as the first argument, as
            // UpdateMerchantIdReferences does; Convert.ToDecimal throws on a DBNull scalar.
            return Convert.ToDecimal(DataAccessDapper.ExecuteScalar(false, Procedures.solranex_MerchantSelectMaxMerchantId.ToString(), p));
        }
    }
}
