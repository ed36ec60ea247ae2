/*
 * Stores and reads records of MomoPay transfers made after delivery, holding transaction,
 * currency, bank, merchant, settlement and refund amount data. Save picks the update or insert
 * procedure by Id, using a wrapper that either includes Id or omits it, and returns the scalar as
 * a long. Three readers follow: a parameterless list from the InitialNonSettledRequests procedure,
 * a single record by transaction id, and a list by record id. The public name fields are shared
 * static strings that both wrappers and the readers use as parameter names.
 */
using System;
using System.Collections.Generic;
using Common.DbPropertyLayer;
using SOLRANEX.Utilities.Logger;
using SOLRANEX.Utilities.Helpers.Language;
using Common.Constants;
using SOLRANEX.Data;
using Dapper;

namespace SOLRANEX.DBHelper
{
    public class MomoPayTransferAfterDeliveryStatusDbHelper
    {
        #region Columns Names

        /// <summary>
        /// These are public and not readonly, so any code can reassign them, and every later call
        /// here would send the changed name.
        /// </summary>
        public static string Id = "Id";
        public static string TransactionId = "TransactionId";
        public static string TransferDateTime = "TransferDateTime";
        public static string Status = "Status";
        public static string CallBackRequestURL = "CallBackRequestURL";
        public static string CurrencyId = "CurrencyId";
        public static string MerchantRefId = "MerchantRefId";
        public static string BankId = "BankId";
        public static string IsSettled = "IsSettled";
        public static string NetAmount = "NetAmount";
        public static string RefundAmount = "RefundAmount";
        public static string RefundDeliveryAmount = "RefundDeliveryAmount";
        #endregion

        #region Save Transfer After Delivery Status
        public static long SaveMomoPayTransfetAfterDeliveryStatus(MomoPayTransferAfterDeliveryStatus entity)
        {
            // -1 is returned only for a null entity. A positive Id such as 42 updates, while 0 or
            // below inserts; a null scalar converts to 0.
            long result = -1;
            if (entity != null)
            {
                if (entity.Id > 0)
                {
                    DynamicParameters parameters = WrapeObjectUpdate(entity);
                    object value = DataAccessDapper.ExecuteScalar(false, Procedures.solranex_MomoPayTransferAfterDeliveryStatusUpdate.ToString(), parameters);
                    result = Convert.ToInt64(value);
                }
                else
                {
                    DynamicParameters parameters = WrapeObjectInsert(entity);
                    object value = DataAccessDapper.ExecuteScalar(false, Procedures.solranex_MomoPayTransferAfterDeliveryStatusInsert.ToString(), parameters);
                    result = Convert.ToInt64(value);
                }
            }
            return result;

        }
        #endregion

        #region Wrape Objec 

        /// <summary>
        /// Sends eleven values without Id; the update wrapper sends the same eleven after Id.
        /// </summary>
        private static DynamicParameters WrapeObjectInsert(MomoPayTransferAfterDeliveryStatus entity)
        {
            DynamicParameters _params = new DynamicParameters();
            _params.Add(TransactionId, entity.TransactionId);
            _params.Add(TransferDateTime, entity.TransferDateTime);
            _params.Add(Status, entity.Status);
            _params.Add(CallBackRequestURL, entity.CallBackRequestURL);
            _params.Add(CurrencyId, entity.CurrencyId);
            _params.Add(MerchantRefId, entity.MerchantRefId);
            _params.Add(BankId, entity.BankId);
            _params.Add(IsSettled, entity.IsSettled);
            _params.Add(NetAmount, entity.NetAmount);
            _params.Add(RefundAmount, entity.RefundAmount);
            _params.Add(RefundDeliveryAmount, entity.RefundDeliveryAmount);
            return _params;
        }

        /// <summary>
        /// Id comes first, so the update procedure receives the record's key together with every
        /// field the insert path sends.
        /// </summary>
        private static DynamicParameters WrapeObjectUpdate(MomoPayTransferAfterDeliveryStatus entity)
        {
            DynamicParameters _params = new DynamicParameters();
            _params.Add(Id, entity.Id);
            _params.Add(TransactionId, entity.TransactionId);
            _params.Add(TransferDateTime, entity.TransferDateTime);
            _params.Add(Status, entity.Status);
            _params.Add(CallBackRequestURL, entity.CallBackRequestURL);
            _params.Add(CurrencyId, entity.CurrencyId);
            _params.Add(MerchantRefId, entity.MerchantRefId);
            _params.Add(BankId, entity.BankId);
            _params.Add(IsSettled, entity.IsSettled);
            _params.Add(NetAmount, entity.NetAmount);
            _params.Add(RefundAmount, entity.RefundAmount);
            _params.Add(RefundDeliveryAmount, entity.RefundDeliveryAmount);
            return _params;
        }
        #endregion
        #region GetInitialUnsettledRequests

        public static List<MomoPayTransferAfterDeliveryStatus> GetMomoPayTransferAfterDeliveryStatusInitialNonSettledRequests()
        {
            // Nothing is added, so no inputs are sent and the whole result comes back as a list.
            DynamicParameters parameters = new DynamicParameters();
            return DataAccessDapper.SelectList<MomoPayTransferAfterDeliveryStatus>(false, Procedures.solranex_MomoPayTransferAfterDeliveryStatusInitialNonSettledRequests.ToString(), parameters);
        }

        /// <summary>
        /// transactionId is nullable and is added as given, so a null reaches the procedure as a
        /// null parameter instead of being rejected here.
        /// </summary>
        public static MomoPayTransferAfterDeliveryStatus GetByTxnId(long? transactionId)
        {
            DynamicParameters parameters = new DynamicParameters();
            parameters.Add(TransactionId, transactionId);
            return DataAccessDapper.SelectSingleObject<MomoPayTransferAfterDeliveryStatus>(false, Procedures.solranex_MomoPayTransferAfterDeliveryStatusGetByTransactionId.ToString(), parameters);
        }
        /// <summary>
        /// Looks up by record Id but reads the result as a list, so callers get every row the
        /// procedure returns for that Id instead of one object.
        /// </summary>
        public static List<MomoPayTransferAfterDeliveryStatus> GetById(long id)
        {
            DynamicParameters parameters = new DynamicParameters();
            parameters.Add(Id, id);
            return DataAccessDapper.SelectList<MomoPayTransferAfterDeliveryStatus>(false, Procedures.solranex_MomoPayTransferAfterDeliveryStatusGetById.ToString(), parameters);
        }
        #endregion
    }
}
