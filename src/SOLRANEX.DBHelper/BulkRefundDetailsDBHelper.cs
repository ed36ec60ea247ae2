/*
 * Saves and reads the rows of a bulk refund upload through stored procedures. A save with a
 * positive id sends the update procedure a short status set, and any other save sends the insert
 * procedure the full row. The procedure's scalar result comes back as the row id. Reads filter by
 * row id, master id or both, and all three paths share the static parameter names below.
 */
using Common.DbPropertyLayer;
using System;
using System.Collections.Generic;

namespace SOLRANEX.DBHelper
{
    using Common.Constants;
    using Data;
    using Dapper;

    /// <summary>
    /// This class is about the DAL(Data Access Leyer/ Manager) of the BulkRefundDetails
    /// </summary>
    public class BulkRefundDetailsDBHelper
    {
        #region Variable declarations

        /// <summary>
        /// Unlike the other helpers, these names are public, so code outside the class can read or
        /// reassign them. A reassignment changes the name that every later call sends.
        /// </summary>
        public static String Id = "@Id";
        public static String BulkRefundMasterId = "@BulkRefundMasterId";
        public static String SystemReference = "@SystemReference";
        public static String TransactionAmount = "@TransactionAmount";
        public static String RefundReason = "@RefundReason";
        public static String Status = "@Status";
        public static String Message = "@Message";
        public static String CreateDate = "@CreateDate";
        public static String UpdateDate = "@UpdateDate";
        public static String RowNum = "@RowNum";
        public static String ExternalTxnId = "@ExternalTxnId";

        #endregion

        /// <summary>
        /// saves an object in database
        /// </summary>
        /// <param name="entity">object of type BulkRefundDetails</param>
        /// <returns>primary key of the saved object</returns>
        public static long SaveBulkRefundDetails(BulkRefundDetails entity)
        {
            // -1 stays the result only for a null entity; any database result replaces it.
            long returnValue = -1;

            if (entity != null)
            {
                // update
                if (entity.Id > 0)
                {
                    DynamicParameters instanceOfDynamicParameters = WrapeObjectUpdate(entity);

                    object result = DataAccessDapper.ExecuteScalar(false, Procedures.solranex_BulkRefundDetailsUpdate.ToString(), instanceOfDynamicParameters);
                    // A null scalar converts to 0 and DBNull throws, so an empty procedure result
                    // shows up as 0 rather than -1.
                    returnValue = Convert.ToInt64(result);
                }

                // insert
                else
                {
                    DynamicParameters instanceOfDynamicParameters = WrapeObjectInsert(entity);

                    object result = DataAccessDapper.ExecuteScalar(false, Procedures.solranex_BulkRefundDetailsInsert.ToString(), instanceOfDynamicParameters);
                    returnValue = Convert.ToInt64(result);
                }
            }

            return returnValue;
        }

        /// <summary>
        /// the rows of a bulk refund file, or one row by its id
        /// </summary>
        public static List<BulkRefundDetails> GetBulkRefundDetails(long? id, long? bulkRefundMasterId)
        {
            // Both filters are added even when null, so the procedure always receives both names.
            DynamicParameters p = new DynamicParameters();
            p.Add(Id, id);
            p.Add(BulkRefundMasterId, bulkRefundMasterId);

            return DataAccessDapper.SelectList<BulkRefundDetails>(true, Procedures.solranex_BulkRefundDetailsSelect.ToString(), p);
        }

        #region Private Methods
        /// <summary>
        /// to wrape the updating recorde
        /// </summary>
        /// <param name="objectModel">Type of objectModel is BulkRefundDetails</param>
        private static DynamicParameters WrapeObjectUpdate(BulkRefundDetails objectModel)
        {
            DynamicParameters DynamicParameters = new DynamicParameters();
            // The update carries only Id, Status, Message, UpdateDate and ExternalTxnId. The
            // amount, reason and system reference set at insert are not resent.
            DynamicParameters.Add(Id, objectModel.Id);
            DynamicParameters.Add(Status, objectModel.Status);
            DynamicParameters.Add(Message, objectModel.Message);
            DynamicParameters.Add(UpdateDate, objectModel.UpdateDate);
            DynamicParameters.Add(ExternalTxnId, objectModel.ExternalTxnId);

            return DynamicParameters;
        }
        /// <summary>
        /// to wrape the inserting recorde
        /// </summary>
        /// <param name="objectModel">Type of objectModel is BulkRefundDetails</param>
        private static DynamicParameters WrapeObjectInsert(BulkRefundDetails objectModel)
        {
            DynamicParameters DynamicParameters = new DynamicParameters();
            // No Id is sent; the new key arrives as the scalar result. ExternalTxnId goes out here
            // as well as on update, so it can be filled at either step.
            DynamicParameters.Add(BulkRefundMasterId, objectModel.BulkRefundMasterId);
            DynamicParameters.Add(SystemReference, objectModel.SystemReference);
            DynamicParameters.Add(TransactionAmount, objectModel.TransactionAmount);
            DynamicParameters.Add(RefundReason, objectModel.RefundReason);
            DynamicParameters.Add(Status, objectModel.Status);
            DynamicParameters.Add(Message, objectModel.Message);
            DynamicParameters.Add(CreateDate, objectModel.CreateDate);
            DynamicParameters.Add(RowNum, objectModel.RowNum);
            DynamicParameters.Add(ExternalTxnId, objectModel.ExternalTxnId);

            return DynamicParameters;
        }
        #endregion
    }
}
