/*
 * Saves and fetches the commission amount recorded against a MomoPay transaction through stored
 * procedures. Save routes an entity with a positive Id to the update procedure and any other
 * entity to insert, each with its own parameter wrapper. It returns the procedure's scalar as a
 * long. The lookup goes by transaction id rather than by record id.
 */
using Common.DbPropertyLayer;
using SOLRANEX.Data;
using System;
using Common.Constants;
using Dapper;

namespace SOLRANEX.DBHelper
{
    public class MomoPayTransactionCommissionDbHelper
    {
        #region  Columns Names
        private static string Id = "Id";
        private static string TransactionId = "TransactionId";
        private static string CommissionAmount = "CommissionAmount";
        #endregion

        #region Save Transaction Commission
        public static long SaveMomoPayTransactionCommission(MomoPayTransactionCommission entity)
        {
            // -1 is kept only when the entity is null; a null scalar from either procedure
            // converts to 0.
            long result = -1;
            if (entity != null)
            {
                if (entity.Id > 0)
                {
                    DynamicParameters parameters = WrapeObjectUpdate(entity);
                    object value = DataAccessDapper.ExecuteScalar(false, Procedures.solranex_MomoPayTransactionCommissionUpdate.ToString(), parameters);
                    result = Convert.ToInt64(value);
                }
                else
                {
                    DynamicParameters parameters = WrapeObjectInsert(entity);
                    object value = DataAccessDapper.ExecuteScalar(false, Procedures.solranex_MomoPayTransactionCommissionInsert.ToString(), parameters);
                    result = Convert.ToInt64(value);
                }
            }
            return result;

        }
        #endregion
        #region Select TransactionCommission_By_TxnId

        public static MomoPayTransactionCommission GetMomoPayTransactionCommissionByTxnId(long transactionId)
        {
            DynamicParameters parameters = new DynamicParameters();
            // The TransactionId constant has no @ prefix, unlike the inline names in the
            // forgot-password lookups.
            parameters.Add(TransactionId, transactionId);

            // The result maps to one MomoPayTransactionCommission for that transaction id.
            var objModel = DataAccessDapper.SelectSingleObject<MomoPayTransactionCommission>(false, Procedures.solranex_MomoPayTransactionCommissionSelect.ToString(), parameters);
            return objModel;
        }
        #endregion



        #region Methods

        #region Wrape Objec 

        /// <summary>
        /// Adds Id ahead of the two values the insert wrapper sends.
        /// </summary>
        private static DynamicParameters WrapeObjectUpdate(MomoPayTransactionCommission entity)
        {
            DynamicParameters _params = new DynamicParameters();
            _params.Add(Id, entity.Id);
            _params.Add(TransactionId, entity.TransactionId);
            _params.Add(CommissionAmount, entity.CommissionAmount);
            return _params;
        }

        /// <summary>
        /// Sends only TransactionId and CommissionAmount, so an Id set on a new entity is never
        /// passed to insert.
        /// </summary>
        private static DynamicParameters WrapeObjectInsert(MomoPayTransactionCommission entity)
        {
            DynamicParameters _params = new DynamicParameters();
            _params.Add(TransactionId, entity.TransactionId);
            _params.Add(CommissionAmount, entity.CommissionAmount);
            return _params;
        }
        #endregion
        #endregion

    }
}
