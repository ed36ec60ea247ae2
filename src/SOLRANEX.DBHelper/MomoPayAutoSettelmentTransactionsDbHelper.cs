/*
 * Saves and queries MomoPay auto-settlement transactions through DataAccessDapper stored
 * procedures. SaveAutoSettelmentTransactions calls the update or insert procedure depending on the
 * entity's Id. GetDueDateTransactions lists the entries for a requested date, and a second query
 * fetches a single entry by transaction id. All of them take their parameter names from the static
 * fields.
 */
using Common.DbPropertyLayer;
using Dapper;
using SOLRANEX.Data;
using System;
using System.Collections.Generic;
using Procedures = Common.Constants.Procedures;
namespace SOLRANEX.DBHelper
{
    public class MomoPayAutoSettelmentTransactionsDbHelper
    {
        #region Properties
        static string Id = "Id";
        static string TransactionId = "TransactionId";
        static string SettelmentDate = "SettelmentDate";
        static string CreationDate = "CreationDate";
        /// <summary>
        /// Used only by the due-date query; neither save wrapper sends a requested date.
        /// </summary>
        static string RequestedDate = "RequestedDate";
        static string IsSettled = "IsSettled";
        static string IsRefund = "IsRefund";
        static string OriginalId = "OriginalId";
        #endregion

        #region Methods

        /// <summary>
        /// A positive Id updates, and zero or negative inserts. A null entity returns -1. A null
        /// scalar from the procedure converts to 0 through Convert.ToInt64.
        /// </summary>
        public static long SaveAutoSettelmentTransactions(MomoPayAutoSettelmentTransactions autoSettelmentTransactions)
        {
            long autoSettelmentTransactionsInserted = -1;
            try
            {
                if (autoSettelmentTransactions != null)
                {
                    if (autoSettelmentTransactions.Id > 0)
                    {
                        var queryParameters = WrapeObjectUpdate(autoSettelmentTransactions);
                        object autoSettelmentTransactionsUpdatedObject = DataAccessDapper.ExecuteScalar(false, Procedures.solranex_MomoPayAutoSettelmentTransactionsUpdate.ToString(), queryParameters);
                        autoSettelmentTransactionsInserted = Convert.ToInt64(autoSettelmentTransactionsUpdatedObject);
                    }
                    else
                    {
                        var queryParameters = WrapeObjectInsert(autoSettelmentTransactions);
                        object autoSettelmentTransactionsInsertedObject = DataAccessDapper.ExecuteScalar(false, Procedures.solranex_MomoPayAutoSettelmentTransactionsInsert.ToString(), queryParameters);
                        autoSettelmentTransactionsInserted = Convert.ToInt64(autoSettelmentTransactionsInsertedObject);
                    }
                }
                return autoSettelmentTransactionsInserted;
            }
            catch (Exception ex)
            {
                // Any failure is rethrown as a plain Exception that carries only the original
                // message, so callers cannot catch the original exception type or reach it as an
                // inner exception.
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// transactionId is optional and is always added. A call such as
        /// GetDueDateTransactions(date) sends TransactionId as null along with the date, and the
        /// procedure decides how a null narrows the list.
        /// </summary>
        public static List<MomoPayAutoSettelmentTransactions> GetDueDateTransactions(DateTime requesteDate, long? transactionId = null)
        {
            DynamicParameters queryParameters = new DynamicParameters();
            queryParameters.Add(RequestedDate, requesteDate);
            queryParameters.Add(TransactionId, transactionId);
            return DataAccessDapper.SelectList<MomoPayAutoSettelmentTransactions>(true, Procedures.solranex_GetAutoSettelmentTransactionsDueDate.ToString(), queryParameters);
        }

        /// <summary>
        /// Returns the single row the procedure yields for the transaction id, with no handling of
        /// its own for a missing row.
        /// </summary>
        public static MomoPayAutoSettelmentTransactions GetMomoPayAutoSettlmentTransactionByTransactionId(long transactionId)
        {
            DynamicParameters queryParameters = new DynamicParameters();
            queryParameters.Add(TransactionId, transactionId);
            return DataAccessDapper.SelectSingleObject<MomoPayAutoSettelmentTransactions>(true, Procedures.solranex_GetMomoPayAutoSettlmentTransactionByTransactionId.ToString(), queryParameters);
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Sends every stored field, including CreationDate and OriginalId, so an update passes the
        /// entity's full state rather than only the fields that changed.
        /// </summary>
        private static DynamicParameters WrapeObjectUpdate(MomoPayAutoSettelmentTransactions objectModel)
        {
            DynamicParameters queryParameters = new DynamicParameters();
            queryParameters.Add(Id, objectModel.Id);
            queryParameters.Add(TransactionId, objectModel.TransactionId);
            queryParameters.Add(CreationDate, objectModel.CreationDate);
            queryParameters.Add(SettelmentDate, objectModel.SettelmentDate);
            queryParameters.Add(IsSettled, objectModel.IsSettled);
            queryParameters.Add(IsRefund, objectModel.IsRefund);
            queryParameters.Add(OriginalId, objectModel.OriginalId);
            return queryParameters;
        }
        /// <summary>
        /// The same fields as the update set, without Id, because this path runs only for an entity
        /// whose Id is zero or less.
        /// </summary>
        private static DynamicParameters WrapeObjectInsert(MomoPayAutoSettelmentTransactions objectModel)
        {
            DynamicParameters queryParameters = new DynamicParameters();
            queryParameters.Add(TransactionId, objectModel.TransactionId);
            queryParameters.Add(CreationDate, objectModel.CreationDate);
            queryParameters.Add(SettelmentDate, objectModel.SettelmentDate);
            queryParameters.Add(IsSettled, objectModel.IsSettled);
            queryParameters.Add(IsRefund, objectModel.IsRefund);
            queryParameters.Add(OriginalId, objectModel.OriginalId);
            return queryParameters;
        }

        #endregion
    }
}
