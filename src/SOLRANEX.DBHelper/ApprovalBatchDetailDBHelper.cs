/*
 * Maps approval batch detail records to stored procedure calls through Dapper's DynamicParameters
 * and the shared DataAccessDapper helper. SaveApprovalBatchDetail picks update or insert from the
 * entity's Id, builds the parameters with one of the private wrappers, and converts the
 * procedure's scalar result to an int. The bulk method sends a DataTable of IDs as a table-valued
 * parameter together with one batch and one status. The search and status methods pass their
 * values through and return the mapped rows. All methods are static and share only the
 * parameter-name strings.
 */
using Common.DbPropertyLayer;
using Common.Exceptions;
using Common.Message.ApprovalPipelineMessages;
using System;
using System.Collections.Generic;
using System.Data;

namespace SOLRANEX.DBHelper
{
    using Common.Constants;
    using Data;
    using Dapper;
    using System.Data;

    /// <summary>
    /// This class is about the DAL(Data Access Leyer/ Manager) of the ApprovalBatchDetail
    /// </summary>
    public class ApprovalBatchDetailDBHelper
    {
        #region Variable declarations

        /// <summary>
        /// Parameter names used by both wrappers. Dapper binds by name, so each string must match
        /// the stored procedure's parameter exactly, including the @ prefix.
        /// </summary>
        static string Id = "@Id";
        static string BatchId = "@BatchId";
        static string TxnId = "@TxnId";
        static string StatusId = "@StatusId";
        static string Message = "@Message";

        #endregion
        #region info Save
        /// <summary>
        /// saves an object in database
        /// </summary>
        /// <param name="entity">object of type ApprovalBatchDetail</param>
        /// <returns>primary key of the saved object</returns>
        public static int SaveApprovalBatchDetail(ApprovalBatchDetail entity)
        {
            // Stays -1 only when entity is null and no procedure runs; otherwise it is replaced by
            // the procedure's scalar.
            int returnValue = -1;

            if (entity != null)
            {
                // update
                if (entity.Id > 0)
                {
                    // Any positive Id counts as an existing row. For example, Id 12 goes to the
                    // update procedure with @Id bound, while Id 0 or a negative Id falls through
                    // to the insert branch.
                    DynamicParameters instanceOfDynamicParameters = WrapeObjectUpdate(entity);

                    object result = DataAccessDapper.ExecuteScalar(false, Procedures.solranex_ApprovalBatchDetailUpdate.ToString(), instanceOfDynamicParameters);
                    // A null result (no row returned) converts to 0 here, while a DBNull value
                    // makes Convert.ToInt32 throw.
                    returnValue = Convert.ToInt32(result);
                }

                // insert
                else
                {
                    // The insert binds no @Id, and the returned scalar is taken as the saved row's
                    // key.
                    DynamicParameters instanceOfDynamicParameters = WrapeObjectInsert(entity);

                    object result = DataAccessDapper.ExecuteScalar(false, Procedures.solranex_ApprovalBatchDetailInsert.ToString(), instanceOfDynamicParameters);
                    returnValue = Convert.ToInt32(result);
                }
            }

            return returnValue;
        }
        #endregion

        #region Other Functionalities

        /// <summary>
        /// A single procedure call gives every ID in the table the same batch and status. The
        /// DataTable's columns must match the table type dbo.MerchantIDList. A null BatchId or
        /// StatusId is sent as a database null. The scalar result is discarded and nothing is
        /// returned.
        /// </summary>
        public static void SaveBulkApprovalBatchDetail(DataTable IDs, int? BatchId, int? StatusId)
        {
            DynamicParameters dynamicParameters = new DynamicParameters();
            dynamicParameters.Add("@IDs", IDs.AsTableValuedParameter("dbo.MerchantIDList"));
            dynamicParameters.Add("@BatchId", BatchId);
            dynamicParameters.Add("@StatusId", StatusId);

            object result = DataAccessDapper.ExecuteScalar(false, Procedures.solranex_BulkApprovalBatchDetailInsert.ToString(), dynamicParameters);
        }


        /// <summary>
        /// Paging, sort and filter values go to the procedure unchanged, so any defaulting for null
        /// filters happens there.
        /// </summary>
        public static List<SearchApprovalBatchDetail> SearchApprovalBatchDetail(SearchApprovalBatchDetailReq request)
        {
            DynamicParameters DynamicParameters = new DynamicParameters();
            DynamicParameters.Add("@DisplayLength", request.DisplayLength);
            DynamicParameters.Add("@DisplayStart", request.DisplayStart);
            DynamicParameters.Add("@SortCol", request.SortCol);
            DynamicParameters.Add("@SortDir", request.SortDir);

            DynamicParameters.Add("@BatchId", request.BatchId);
            DynamicParameters.Add("@TxnId", request.TxnId);
            DynamicParameters.Add("@MerchantRefId", request.MerchantRefId);
            DynamicParameters.Add("@TerminalNodeId", request.TerminalNodeId);

            List<SearchApprovalBatchDetail> retValue = DataAccessDapper.SelectList<SearchApprovalBatchDetail>(true, Procedures.solranex_ApprovalBatchDetailSearch.ToString(), DynamicParameters);
            return retValue;
        }

        /// <summary>
        /// Runs the status procedure for one batch and maps each row it returns to an
        /// ApprovalBatchDetail. A null BatchId is passed through as null.
        /// </summary>
        public static List<ApprovalBatchDetail> UpdateApprovalBatchDetailStatusId(int? BatchId)
        {
            DynamicParameters DynamicParameters = new DynamicParameters();
            DynamicParameters.Add("@BatchId", BatchId);

            List<ApprovalBatchDetail> retValue = DataAccessDapper.SelectList<ApprovalBatchDetail>(true, Procedures.solranex_UpdateApprovalBatchDetailStatusId.ToString(), DynamicParameters);
            return retValue;
        }

        #endregion
        #region Private Methods
        /// <summary>
        /// to wrape the updating recorde
        /// </summary>
        /// <param name="objectModel">Type of objectModel is ApprovalBatchDetail</param>
        private static DynamicParameters WrapeObjectUpdate(ApprovalBatchDetail objectModel)
        {
            // The update sends Id plus all four other fields, so each of them is written from the
            // entity even if unchanged.
            DynamicParameters DynamicParameters = new DynamicParameters();
            DynamicParameters.Add(Id, objectModel.Id);
            DynamicParameters.Add(BatchId, objectModel.BatchId);
            DynamicParameters.Add(TxnId, objectModel.TxnId);
            DynamicParameters.Add(StatusId, objectModel.StatusId);
            DynamicParameters.Add(Message, objectModel.Message);

            return DynamicParameters;
        }
        /// <summary>
        /// to wrape the inserting recorde
        /// </summary>
        /// <param name="objectModel">Type of objectModel is ApprovalBatchDetail</param>
        private static DynamicParameters WrapeObjectInsert(ApprovalBatchDetail objectModel)
        {
            // This is the same set as the update minus Id. Each list must stay in step with its
            // own procedure's parameters.
            DynamicParameters DynamicParameters = new DynamicParameters();
            DynamicParameters.Add(BatchId, objectModel.BatchId);
            DynamicParameters.Add(TxnId, objectModel.TxnId);
            DynamicParameters.Add(StatusId, objectModel.StatusId);
            DynamicParameters.Add(Message, objectModel.Message);

            return DynamicParameters;
        }
        #endregion
    }
}
