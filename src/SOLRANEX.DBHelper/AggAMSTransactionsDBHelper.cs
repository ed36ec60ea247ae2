/*
 * Reads and writes AggAMSTransaction rows, and related search and withdrawal views, through named
 * stored procedures. Each public method builds a Dapper DynamicParameters bag, picks a procedure
 * from Procedures and hands both to DataAccessDapper, always passing true for reads and false for
 * writes. SaveAggAMSTransaction chooses insert or update from the record id and fills its bag
 * through one of two private wrap methods, which take their parameter names from the shared static
 * fields. The other methods write their parameter names as literals. Apart from those name strings
 * the class keeps no state, so its methods can be called in any order.
 */
using Common.Constants;
using Common.DbPropertyLayer;
using Common.Message.TransactionMessages;
using SOLRANEX.Data;
using Dapper;
using System;
using System.Collections.Generic;
using System.Data;

namespace SOLRANEX.DBHelper
{
    public class AggAMSTransactionsDBHelper
    {
        /// <summary>
        /// Parameter names used by the two wrap methods. Each must match a parameter of the insert
        /// or update procedure, so renaming one here without changing the procedure breaks that
        /// call. No shown code reassigns them.
        /// </summary>
        private static string AMSTransactionId = "@AMSTransactionId";
        private static string TxnId = "@TxnId";
        private static string TransactionTypeId = "@TransactionTypeId";
        private static string Amount = "@Amount";
        private static string CRDRType = "@CRDRType";
        private static string MDRCalcValue = "@MDRCalcValue";
        private static string ConvFees = "@ConvFees";
        private static string Tips = "@Tips";
        private static string AcqFees = "@AcqFees";
        private static string NetAmount = "@NetAmount";
        private static string CreateDateTime = "@CreateDateTime";
        private static string UpdateDateTime = "@UpdateDateTime";
        private static string IsSettled = "@IsSettled";
        private static string ConsumerAmount = "@ConsumerAmount";
        private static string MerchantRefID = "@MerchantRefID";
        private static string IsWithdrawal = "@IsWithdrawal";
        private static string WithdrawalAMSId = "@WithdrawalAMSId";

        #region Get

        /// <summary>
        /// Fetches one transaction by its primary id and returns whatever single object
        /// DataAccessDapper maps from the result.
        /// </summary>
        public static AggAMSTransaction GetAggAMSTransaction(long id)
        {
            DynamicParameters p = new DynamicParameters();

            p.Add("@AMSTransactionId", id);

            AggAMSTransaction ret = DataAccessDapper.SelectSingleObject<AggAMSTransaction>(true, Procedures.solranex_AggAMSTransactionSelect, p);

            return ret;
        }

        /// <summary>
        /// Returns the merchant's summed net amount as a long. Convert.ToInt64 turns a null scalar
        /// into 0. If the sum comes back as a decimal it is rounded to the nearest even whole value
        /// rather than truncated, so 12.5 becomes 12 and 13.5 becomes 14.
        /// </summary>
        public static long GetAggAMSTransactionNetAmountByMerchant(int merchantRefId)
        {
            DynamicParameters p = new DynamicParameters();
            p.Add("@MerchantRefID", merchantRefId);
            object obj = DataAccessDapper.ExecuteScalar(true, Procedures.solranex_AggAMSTransactionSumNetTrxn.ToString(), p);

            return Convert.ToInt64(obj);
        }

        /// <summary>
        /// Runs a batch-keyed withdrawal update. Only BatchID is sent, and the scalar result is
        /// discarded.
        /// </summary>
        public static void UpdateAggAMSTransactionWithdrawalAMSId(long BatchID)
        {
            DynamicParameters p = new DynamicParameters();
            p.Add("@BatchID", BatchID);

            DataAccessDapper.ExecuteScalar(false, Procedures.solranex_UpdateAggAMSTransactionWithdrawalAMSId.ToString(), p);
        }

        /// <summary>
        /// Sends the DataTable as a table-valued parameter of type dbo.MerchantIDList, so its
        /// columns and their order must match that table type in the database. MerchantRefId
        /// travels as a separate scalar parameter.
        /// </summary>
        public static void UpdateAggAMSTransactionWithdrawalAMSIdByMerchantRefId(DataTable IDs, long MerchantRefId)
        {
            DynamicParameters p = new DynamicParameters();
            p.Add("@IDs", IDs.AsTableValuedParameter("dbo.MerchantIDList"));
            p.Add("@MerchantRefId", MerchantRefId);

            DataAccessDapper.ExecuteScalar(false, Procedures.solranex_UpdateAggAMSTransactionWithdrawalAMSIdByMerchantRefId.ToString(), p);
        }

        public static AggAMSTransaction GetAggAMSTransactionByTxnId(long TxnId)
        {
            DynamicParameters p = new DynamicParameters();

            p.Add("@TxnId", TxnId);

            AggAMSTransaction ret = DataAccessDapper.SelectSingleObject<AggAMSTransaction>(true, Procedures.solranex_AggAMSTransactionSelectByTxnId.ToString(), p);

            return ret;
        }

        /// <summary>
        /// Forwards every paging, sorting and filter value from the request unchanged. Range checks
        /// and null handling for fields such as AmountFrom/AmountTo or startDate/endDate are left
        /// to the procedure.
        /// </summary>
        public static List<AggAMSTransactionSearch> AggAMSTransactionSearch(SearchAggAMSTransactionReq request)
        {
            DynamicParameters p = new DynamicParameters();

            p.Add("@DisplayLength", request.DisplayLength);
            p.Add("@DisplayStart", request.DisplayStart);
            p.Add("@SortCol", request.SortCol);
            p.Add("@SortDir", request.SortDir);
            p.Add("@bankId", request.BankId);
            p.Add("@MerchantRefID", request.MerchantRefID);
            p.Add("@startDate", request.startDate);
            p.Add("@endDate", request.endDate);
            p.Add("@AggregatorId", request.AggregatorId);
            p.Add("@AmountFrom", request.AmountFrom);
            p.Add("@AmountTo", request.AmountTo);
            p.Add("@DueFrom", request.DueFrom);
            p.Add("@DueTo", request.DueTo);

            List<AggAMSTransactionSearch> ret = DataAccessDapper.SelectList<AggAMSTransactionSearch>(true, Procedures.solranex_AggAMSTransactionSearch.ToString(), p);

            return ret;
        }

        /// <summary>
        /// Lists one merchant's transactions for a bank between the two dates. Whether the bounds
        /// are inclusive is decided by the procedure.
        /// </summary>
        public static List<AggAMSTransaction> GetAggAMSTransactionByDate(long bankId, long merchantRefId, DateTime fromDateTime, DateTime toDateTime)
        {
            DynamicParameters p = new DynamicParameters();

            p.Add("@fromDate", fromDateTime);
            p.Add("@toDate", toDateTime);
            p.Add("@BankId", bankId);
            p.Add("@MerchantRefId", merchantRefId);

            List<AggAMSTransaction> ret = DataAccessDapper.SelectList<AggAMSTransaction>(true, Procedures.solranex_AggAMSTransactionSelectByDate.ToString(), p);

            return ret;
        }

        /// <summary>
        /// A null AggregatorId is sent to the procedure as SQL NULL by Dapper. What NULL selects is
        /// up to the procedure.
        /// </summary>
        public static List<AggAMSWithdrwalTransaction> GetAggAMSWithdrwalTransaction(long? AggregatorId)
        {
            DynamicParameters p = new DynamicParameters();
            p.Add("@AggregatorId", AggregatorId);

            List<AggAMSWithdrwalTransaction> ret = DataAccessDapper.SelectList<AggAMSWithdrwalTransaction>(true, Procedures.solranex_AggAMSWithdrwalTransaction.ToString(), p);

            return ret;
        }
        #endregion

        #region Crud
        /// <summary>
        /// Inserts or updates one transaction and returns the scalar the procedure produces,
        /// converted to long.
        /// </summary>
        public static long SaveAggAMSTransaction(AggAMSTransaction entity)
        {
            // -1 is returned only when entity is null, because no procedure runs in that case.
            long lastInsertId = -1;
            if (entity != null)
            {
                // Routing rests on the id alone. AMSTransactionId 57 runs the update procedure,
                // while 0 or any negative value runs the insert, so a new entity must keep its id
                // at 0 or below.
                if (entity.AMSTransactionId > 0)
                {
                    DynamicParameters p = WrapeObjectUpdate(entity);
                    object obj = DataAccessDapper.ExecuteScalar(false, Procedures.solranex_AggAMSTransactionUpdate.ToString(), p);
                    // Convert.ToInt64 yields 0 if the update procedure returns a null scalar, so
                    // callers cannot tell that case from an id of 0.
                    lastInsertId = Convert.ToInt64(obj);
                }
                else
                {
                    DynamicParameters p = WrapeObjectInsert(entity);
                    //Return last inserted ID
                    object obj = DataAccessDapper.ExecuteScalar(false, Procedures.solranex_AggAMSTransactionInsert.ToString(), p);
                    // The inserted id comes from the procedure's scalar result. A null result
                    // becomes 0 here.
                    lastInsertId = Convert.ToInt64(obj);
                }
            }
            return lastInsertId;
        }

        /// <summary>
        /// Updates every transaction in the batch with the two flags. A null flag is sent as SQL
        /// NULL, and the procedure decides what that means.
        /// </summary>
        public static void UpdateAggAMSTransactionListByBatchId(long BatchID, bool? IsSettled, bool? IsSuspect)
        {
            DynamicParameters p = new DynamicParameters();
            p.Add("@BatchID", BatchID);
            p.Add("@IsSettled", IsSettled);
            p.Add("@IsSuspect", IsSuspect);

            DataAccessDapper.ExecuteScalar(false, Procedures.solranex_UpdateAggAMSTransactionList.ToString(), p);
        }

        /// <summary>
        /// Builds the update bag. TxnId, TransactionTypeId, Amount, CRDRType, CreateDateTime and
        /// MerchantRefID are not sent, so this update path cannot change them. WithdrawalAMSId is
        /// sent here but not on insert.
        /// </summary>
        private static DynamicParameters WrapeObjectUpdate(AggAMSTransaction objectModel)
        {
            DynamicParameters parameters = new DynamicParameters();
            parameters.Add(AMSTransactionId, objectModel.AMSTransactionId);
            parameters.Add(MDRCalcValue, objectModel.MDRCalcValue);
            parameters.Add(ConvFees, objectModel.ConvFees);
            parameters.Add(Tips, objectModel.Tips);
            parameters.Add(AcqFees, objectModel.AcqFees);
            parameters.Add(NetAmount, objectModel.NetAmount);
            parameters.Add(UpdateDateTime, objectModel.UpdateDateTime);
            parameters.Add(ConsumerAmount, objectModel.ConsumerAmount);
            parameters.Add(IsSettled, objectModel.IsSettled);
            parameters.Add(IsWithdrawal, objectModel.IsWithdrawal);
            parameters.Add(WithdrawalAMSId, objectModel.WithdrawalAMSId);

            return parameters;
        }

        /// <summary>
        /// Builds the insert bag. AMSTransactionId is omitted because the procedure returns the new
        /// id, and WithdrawalAMSId is omitted, so a new row never receives it from this call.
        /// </summary>
        private static DynamicParameters WrapeObjectInsert(AggAMSTransaction objectModel)
        {
            DynamicParameters parameters = new DynamicParameters();
            parameters.Add(TxnId, objectModel.TxnId);
            parameters.Add(TransactionTypeId, objectModel.TransactionTypeId);
            parameters.Add(Amount, objectModel.Amount);
            parameters.Add(CRDRType, objectModel.CRDRType);
            parameters.Add(MDRCalcValue, objectModel.MDRCalcValue);
            parameters.Add(ConvFees, objectModel.ConvFees);
            parameters.Add(Tips, objectModel.Tips);
            parameters.Add(AcqFees, objectModel.AcqFees);
            parameters.Add(NetAmount, objectModel.NetAmount);
            parameters.Add(CreateDateTime, objectModel.CreateDateTime);
            parameters.Add(UpdateDateTime, objectModel.UpdateDateTime);
            parameters.Add(ConsumerAmount, objectModel.ConsumerAmount);
            parameters.Add(IsSettled, objectModel.IsSettled);
            parameters.Add(MerchantRefID, objectModel.MerchantRefID);
            parameters.Add(IsWithdrawal, objectModel.IsWithdrawal);

            return parameters;
        }
        #endregion

    }
}
