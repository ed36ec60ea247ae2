/*
 * Looks up, saves and deletes mVisaAccount rows through named stored procedures run by
 * DataAccessDapper. Each lookup builds its own DynamicParameters and maps the first returned row
 * to an mVisaAccount. IsFoundmVisaAccount is the one lookup that reads a scalar instead.
 * SavemVisaAccount chooses between update and insert by the entity's Id. It fills the parameters
 * through WrapeObjectUpdate or WrapeObjectInsert, which share the static parameter-name fields
 * below.
 */
using Common.Constants;
using Common.DbPropertyLayer;
using Dapper;
using SOLRANEX.Data;
using System;

namespace SOLRANEX.DBHelper
{
    public class mVisaAccountDBHelper
    {
        private static String Id = "@Id";
        private static String AccountId = "@AccountId";
        private static String MerchantAccountId = "@MerchantAccountId";
        private static String IsMerchant = "@IsMerchant";
        private static String mVisaRange = "@mVisaRange";
        private static String mVisaSequence = "@mVisaSequence";
        private static String BankId = "@BankId";
        private static String MerchantRefId = "@MerchantRefId";
        private static String TerminalNodeId = "@TerminalNodeId";
        private static String IsTemp = "@IsTemp";

        public static mVisaAccount GetmVisaAccount(long id)
        {
            DynamicParameters p = new DynamicParameters();
            p.Add("@Id", id);
            mVisaAccount mVisaAccount = DataAccessDapper.SelectSingleObject<mVisaAccount>(true,
                Procedures.solranex_mVisaAccountSelect.ToString(), p);
            return mVisaAccount;
        }

        public static mVisaAccount GetmVisaAccountNotRegisterMerchantTerminal(long bankId, string mVisaAccountId)
        {
            DynamicParameters p = new DynamicParameters();
            p.Add("@BankId", bankId);
            p.Add("@mVisaAccountId", mVisaAccountId);
            mVisaAccount mVisaAccount = DataAccessDapper.SelectSingleObject<mVisaAccount>(true,
                Procedures.solranex_mVisaAccountNotRegisterMerchantTerminal.ToString(), p);
            return mVisaAccount;
        }
        public static mVisaAccount GetmVisaAccountSelectByAccountId(string mVisaAccountId)
        {
            DynamicParameters p = new DynamicParameters();
            p.Add("@mVisaAccountId", mVisaAccountId);
            mVisaAccount mVisaAccount = DataAccessDapper.SelectSingleObject<mVisaAccount>(true,
                Procedures.solranex_mVisaAccountSelectByAccountId.ToString(), p);
            return mVisaAccount;
        }

        /// <summary>
        /// Convert.ToBoolean turns a null scalar into false and any non-zero number into true. For
        /// example, a count of 2 gives true and 0 gives false.
        /// </summary>
        public static bool IsFoundmVisaAccount(string accountId)
        {
            DynamicParameters p = new DynamicParameters();
            p.Add("@AccountId", accountId);
            bool isFound = Convert.ToBoolean(DataAccessDapper.ExecuteScalar(true,
                Procedures.solranex_mVisaAccountIsFound.ToString(), p));
            return isFound;
        }

        public static mVisaAccount GetLastmVisaAccountByBank(long bankId)
        {
            DynamicParameters p = new DynamicParameters();
            p.Add("@BankId", bankId);
            mVisaAccount mVisaAccount = DataAccessDapper.SelectSingleObject<mVisaAccount>(true,
                Procedures.solranex_LastmVisaAccountByBank.ToString(), p);
            return mVisaAccount;
        }

        public static mVisaAccount GetLastmVisaAccountAggregatorByBank(long bankId)
        {
            DynamicParameters p = new DynamicParameters();
            p.Add("@BankId", bankId);
            mVisaAccount mVisaAccount = DataAccessDapper.SelectSingleObject<mVisaAccount>(true,
                Procedures.solranex_LastmVisaAccountAggregatorByBank.ToString(), p);
            return mVisaAccount;
        }

        public static mVisaAccount GetLastmVisaAccountAggregatorByBankAndmVisaRange(long bankId, int mVisaRange)
        {
            DynamicParameters p = new DynamicParameters();
            p.Add("@BankId", bankId);
            p.Add("@mVisaRange", mVisaRange);
            mVisaAccount mVisaAccount = DataAccessDapper.SelectSingleObject<mVisaAccount>(true,
                Procedures.solranex_LastmVisaAccountAggregatorByBankAndmVisaRange.ToString(), p);
            return mVisaAccount;
        }

        public static mVisaAccount GetmVisaAccountByMerchantRefId(int merchantRefId)
        {
            DynamicParameters p = new DynamicParameters();
            p.Add("@MerchantRefId", merchantRefId);
            mVisaAccount mVisaAccount = DataAccessDapper.SelectSingleObject<mVisaAccount>(true,
                Procedures.solranex_mVisaAccountByMerchantRefId.ToString(), p);
            return mVisaAccount;
        }

        /// <summary>
        /// Sends both ids, so it narrows the lookup of GetmVisaAccountByMerchantRefId to one
        /// terminal of the merchant.
        /// </summary>
        public static mVisaAccount GetmVisaAccountByMerchantRefIdAndTerminalNodeId(int merchantRefId, int terminalNodeId)
        {
            DynamicParameters p = new DynamicParameters();
            p.Add("@MerchantRefId", merchantRefId);
            p.Add("@TerminalNodeId", terminalNodeId);
            mVisaAccount mVisaAccount = DataAccessDapper.SelectSingleObject<mVisaAccount>(true,
                Procedures.solranex_mVisaAccountByMerchantRefIdAndTerminalNodeId.ToString(), p);
            return mVisaAccount;
        }

        public static mVisaAccount GetTempByBank(long bankId, bool isAggregator, int? mVisaRange)
        {
            DynamicParameters p = new DynamicParameters();
            p.Add("@BankId", bankId);
            p.Add("@IsAggregator", isAggregator);
            p.Add("@mVisaRange", mVisaRange);
            mVisaAccount mVisaAccount = DataAccessDapper.SelectSingleObject<mVisaAccount>(true,
                Procedures.solranex_mVisaAccountTempByBankId.ToString(), p);
            return mVisaAccount;
        }

        /// <summary>
        /// A null entity returns -1 and no procedure runs. An Id above 0 means update: an entity
        /// with Id 5 goes through WrapeObjectUpdate and solranex_mVisaAccountUpdate. Id 0 or a
        /// negative Id means insert through WrapeObjectInsert and solranex_mVisaAccountInsert.
        /// Either branch returns the procedure's scalar via Convert.ToInt64, so a null scalar
        /// becomes 0.
        /// </summary>
        public static Int64 SavemVisaAccount(mVisaAccount entity)
        {
            Int64 result = -1;
            if (entity != null)
            {
                if (entity.Id > 0)
                {
                    DynamicParameters prmUpdate = WrapeObjectUpdate(entity);
                    object id = DataAccessDapper.ExecuteScalar(false, Procedures.solranex_mVisaAccountUpdate.ToString(), prmUpdate);
                    result = Convert.ToInt64(id);
                }
                else
                {
                    DynamicParameters prmInsert = WrapeObjectInsert(entity);
                    Object id = DataAccessDapper.ExecuteScalar(false, Procedures.solranex_mVisaAccountInsert.ToString(), prmInsert);
                    result = Convert.ToInt64(id);
                }
            }
            return result;
        }

        public static void DeletemVisaAccount(Int64 AccountId)
        {
            DynamicParameters p = new DynamicParameters();
            p.Add("@AccountId", AccountId);

            DataAccessDapper.ExecuteNoneQuery(false, Procedures.solranex_mVisaAccountDelete.ToString(), p);
        }

        private static DynamicParameters WrapeObjectUpdate(mVisaAccount objectModel)
        {
            DynamicParameters parameters = new DynamicParameters();

            parameters.Add(Id, objectModel.Id);
            parameters.Add(AccountId, objectModel.AccountId);
            parameters.Add(MerchantAccountId, objectModel.MerchantAccountId);
            parameters.Add(IsMerchant, objectModel.IsMerchant);
            parameters.Add(mVisaRange, objectModel.mVisaRange);
            parameters.Add(mVisaSequence, objectModel.mVisaSequence);
            parameters.Add(BankId, objectModel.BankId);
            parameters.Add(MerchantRefId, objectModel.MerchantRefId);
            parameters.Add(TerminalNodeId, objectModel.TerminalNodeId);
            parameters.Add(IsTemp, objectModel.IsTemp);

            return parameters;
        }

        private static DynamicParameters WrapeObjectInsert(mVisaAccount objectModel)
        {
            DynamicParameters parameters = new DynamicParameters();

            parameters.Add(AccountId, objectModel.AccountId);
            parameters.Add(MerchantAccountId, objectModel.MerchantAccountId);
            parameters.Add(IsMerchant, objectModel.IsMerchant);
            parameters.Add(mVisaRange, objectModel.mVisaRange);
            parameters.Add(mVisaSequence, objectModel.mVisaSequence);
            parameters.Add(BankId, objectModel.BankId);
            parameters.Add(MerchantRefId, objectModel.MerchantRefId);
            parameters.Add(TerminalNodeId, objectModel.TerminalNodeId);
            parameters.Add(IsTemp, objectModel.IsTemp);

            return parameters;
        }

    }
}
