/*
 * Persists and lists MomoPay refund transaction detail records through stored procedures. Save
 * picks the update or insert procedure by Id and builds its parameters with the matching wrapper.
 * The update wrapper adds Id to the same eleven values the insert wrapper sends. The list query
 * sends two display values and five filters taken from a request model. The parameter name
 * constants here carry the @ prefix themselves.
 */
using System;
using System.Collections.Generic;
using Common.DbPropertyLayer;
using Dapper;
using Common.Constants;
using SOLRANEX.Data;

namespace SOLRANEX.DBHelper
{
    public class MomoPayRefundTxnDetailsDbHelper
    {
        #region Columns Names
        private static string Id = "@Id";
        private static string Stage = "@Stage";
        private static string Status = "@Status";
        private static string Reason = "@Reason";
        private static string MerchantRefId = "@MerchantRefId";
        private static string TerminalNodeId = "@TerminalNodeId";
        private static string TransactionId = "@TransactionId";
        private static string MasterTransactionId = "@MasterTransactionId";
        /// <summary>
        /// This private field named DateTime hides the System.DateTime type inside this class, so a
        /// bare DateTime in member code refers to this string.
        /// </summary>
        private static string DateTime = "@DateTime";
        private static string DisplayLength = "@DisplayLength";
        private static string DisplayStart = "@DisplayStart";

        /// <summary>
        /// Both wrappers send these amount parameters, but the list query does not.
        /// </summary>
        private static string TransactionAmount = "@TransactionAmount";
        private static string TransactionDeliveryAmount = "@TransactionDeliveryAmount";
        private static string TransactionLogisticFees = "@TransactionLogisticFees";
        #endregion

        #region Save MomoPayRefundTxnDetails
        public static long SaveMomoPayRefundTxnDetails(MomoPayRefundTxnDetails entity)
        {
            // -1 marks a null entity. Any other outcome is the procedure's scalar converted to
            // long, with a null scalar becoming 0.
            long result = -1;
            if (entity != null)
            {
                // An Id greater than zero selects update: Id 15 goes to the update procedure with
                // @Id = 15. Id 0 goes to insert and sends no @Id at all.
                if (entity.Id > 0)
                {
                    DynamicParameters parameters = WrapeObjectUpdate(entity);
                    object value = DataAccessDapper.ExecuteScalar(false, Procedures.solranex_MomoPayRefundTxnDetailsUpdate.ToString(), parameters);
                    result = Convert.ToInt64(value);
                }
                else
                {
                    DynamicParameters parameters = WrapeObjectInsert(entity);
                    object value = DataAccessDapper.ExecuteScalar(false, Procedures.solranex_MomoPayRefundTxnDetailsInsert.ToString(), parameters);
                    result = Convert.ToInt64(value);
                }
            }
            return result;
        }
        #endregion

        #region Get all MomoPayRefundTxnsDetails
        /// <summary>
        /// The model is dereferenced without a null check, so a null model throws
        /// NullReferenceException before any database call.
        /// </summary>
        public static List<MomoPayRefundTxnDetails> GetAllMomoPayRefundTxnsDetails(GetAllMomoPayRefundTxnsDetailsModel model)
        {
            DynamicParameters parameters = new DynamicParameters();
            parameters.Add(DisplayLength, model.DisplayLength);
            parameters.Add(DisplayStart, model.DisplayStart);
            parameters.Add(MerchantRefId, model.MerchantRefId);
            parameters.Add(TerminalNodeId, model.TerminalNodeId);
            parameters.Add(TransactionId, model.TransactionId);
            parameters.Add(MasterTransactionId,model.MasterTransactionId);
            parameters.Add(DateTime, model.DateTime);
            // Each model value is passed as given, nulls included, and every returned row becomes
            // one MomoPayRefundTxnDetails in the list.
            var objModel = DataAccessDapper.SelectList<MomoPayRefundTxnDetails>(true, Procedures.solranex_SelectAllMomoPayRefundTxnDetails.ToString(), parameters);
            return objModel;
        }
        #endregion

        #region Wrape Object 

        /// <summary>
        /// Omits Id; only the update wrapper sends it.
        /// </summary>
        private static DynamicParameters WrapeObjectInsert(MomoPayRefundTxnDetails objectModel)
        {
            DynamicParameters _params = new DynamicParameters();
            _params.Add(Stage, objectModel.Stage);
            _params.Add(Status, objectModel.Status);
            _params.Add(Reason, objectModel.Reason);
            _params.Add(MerchantRefId, objectModel.MerchantRefId);
            _params.Add(TerminalNodeId, objectModel.TerminalNodeId);
            _params.Add(TransactionId, objectModel.TransactionId);
            _params.Add(MasterTransactionId, objectModel.MasterTransactionId);
            _params.Add(DateTime, objectModel.DateTime);
            _params.Add(TransactionAmount, objectModel.TransactionAmount);
            _params.Add(TransactionDeliveryAmount, objectModel.TransactionDeliveryAmount);
            _params.Add(TransactionLogisticFees, objectModel.TransactionLogisticFees);
            return _params;
        }

        private static DynamicParameters WrapeObjectUpdate(MomoPayRefundTxnDetails objectModel)
        {
            DynamicParameters _params = new DynamicParameters();
            _params.Add(Id, objectModel.Id);
            _params.Add(Stage, objectModel.Stage);
            _params.Add(Status, objectModel.Status);
            _params.Add(Reason, objectModel.Reason);
            _params.Add(MerchantRefId, objectModel.MerchantRefId);
            _params.Add(TerminalNodeId, objectModel.TerminalNodeId);
            _params.Add(TransactionId, objectModel.TransactionId);
            _params.Add(MasterTransactionId, objectModel.MasterTransactionId);
            _params.Add(DateTime, objectModel.DateTime);
            _params.Add(TransactionAmount, objectModel.TransactionAmount);
            _params.Add(TransactionDeliveryAmount, objectModel.TransactionDeliveryAmount);
            _params.Add(TransactionLogisticFees, objectModel.TransactionLogisticFees);
            return _params;
        }
        #endregion
    }
}
