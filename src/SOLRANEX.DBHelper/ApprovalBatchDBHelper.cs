/*
 * Reads and writes approval batch rows through stored procedures. Each public method builds a
 * Dapper DynamicParameters set and hands it, with a procedure name from Procedures, to a
 * DataAccessDapper call. The ID-based methods send a DataTable as a table-valued parameter.
 * SaveApprovalBatch chooses insert or update from the entity's ID and fills parameters through the
 * two private builders, whose names come from the static fields.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Data;
using Common.Helper;
using Dapper;
using SOLRANEX.Data;
using Common.Constants;
using Common.Message.ApprovalPipelineMessages;
using Common.DbPropertyLayer;

namespace SOLRANEX.DBHelper
{
    public class ApprovalBatchDBHelper
    {
        //fields names
        static string Id = "@ID";
        /// <summary>
        /// These names must match the procedures' parameter names exactly, so changing one here
        /// alone changes what the database receives.
        /// </summary>
        static string Status = "@Status";
        static string CreateDate = "@CreateDate";
        static string UpdateDate = "@UpdateDate";
        static string MakerId = "@MakerId";
        static string CheckerId = "@CheckerId";
        static string Count = "@Count";
        static string BatchNo = "@BatchNo";
        static string IsSettle = "@IsSettle";
        static string RejectReason = "@RejectReason";
        static string ParentId = "@ParentId";
        static string AMSId = "@AMSId";

        // search methods 
        public static List<SearchApprovalBatch> SearchApprovalBatch(SearchApprovalBatchReq request)
        {

            DynamicParameters p = new DynamicParameters();
            p.Add("@DisplayLength", request.DisplayLength);
            p.Add("@DisplayStart", request.DisplayStart);
            p.Add("@SortCol", request.SortCol);
            p.Add("@SortDir", request.SortDir);
            p.Add("@BatchId", request.BatchId);
            p.Add("@BatchNo", request.BatchNo);
            p.Add("@TransactionId", request.TransactionId);
            p.Add("@startDate", request.startDate);
            p.Add("@endDate", request.endDate);
            p.Add("@MakerUserId", request.MakerUserId);
            p.Add("@CheckerUserId", request.CheckerUserId);
            p.Add("@StatusId", request.StatusId);
            var Object = DataAccessDapper.SelectList<SearchApprovalBatch>(true, Procedures.solranex_ApprovalBatchSearch.ToString(), p);

            return Object;
        }

        /// <summary>
        /// Sends exactly the same parameter set as SearchApprovalBatch and differs only in
        /// procedure and row type, so keep the two in step when adding a filter.
        /// </summary>
        public static List<SearchApprovalBatchId> SearchApprovalBatchIds(SearchApprovalBatchReq request)
        {

            DynamicParameters p = new DynamicParameters();
            p.Add("@DisplayLength", request.DisplayLength);
            p.Add("@DisplayStart", request.DisplayStart);
            p.Add("@SortCol", request.SortCol);
            p.Add("@SortDir", request.SortDir);
            p.Add("@BatchId", request.BatchId);
            p.Add("@BatchNo", request.BatchNo);
            p.Add("@TransactionId", request.TransactionId);
            p.Add("@startDate", request.startDate);
            p.Add("@endDate", request.endDate);
            p.Add("@MakerUserId", request.MakerUserId);
            p.Add("@CheckerUserId", request.CheckerUserId);
            p.Add("@StatusId", request.StatusId);
            var Object = DataAccessDapper.SelectList<SearchApprovalBatchId>(true, Procedures.solranex_ApprovalBatchIdsSearch.ToString(), p);

            return Object;
        }


        //Select  methods

        public static ApprovalBatch GetApprovalBatch(int id)
        {
            DynamicParameters p = new DynamicParameters();
            p.Add("@ID", id);
            var Object = DataAccessDapper.SelectSingleObject<ApprovalBatch>(true, Procedures.solranex_ApprovalBatchSelect.ToString(), p);

            return Object;
        }

        public static List<BulkBatchDetailsModel> GetApprovalBatchByIds(DataTable IDs)
        {
            DynamicParameters p = new DynamicParameters();
            // The DataTable is sent as the table type dbo.MerchantIDList, so its columns must
            // match that type; the two methods below use the same type.
            p.Add("@IDs", IDs.AsTableValuedParameter("dbo.MerchantIDList"));
            var Object = DataAccessDapper.SelectList<BulkBatchDetailsModel>(true, Procedures.solranex_ApprovalBatchSelectByIds.ToString(), p);

            return Object;
        }

        public static bool IsBatchValidToSuspect(DataTable IDs,int? BatchId =null)
        {

            DynamicParameters p = new DynamicParameters();
            p.Add("@IDs", IDs.AsTableValuedParameter("dbo.MerchantIDList"));
            p.Add("@BatchId", BatchId);
            var Object = DataAccessDapper.CheckExists(true, Procedures.solranex_IsBatchValidToSuspect.ToString(), p);

            return Object;
        }

        /// <summary>
        /// Returns the bool from ExecuteNoneQuery; BatchId has no default here, so callers must
        /// pass it even when null.
        /// </summary>
        public static bool UpdateApprovalBatchTotalNetAmount(DataTable IDs, int? BatchId)
        {

            DynamicParameters p = new DynamicParameters();
            p.Add("@IDs", IDs.AsTableValuedParameter("dbo.MerchantIDList"));
            p.Add("@BatchId", BatchId);
            var Object = DataAccessDapper.ExecuteNoneQuery(false, Procedures.solranex_UpdateApprovalBatchTotalNetAmount.ToString(), p);
            return Object;
        }

        public static int SaveApprovalBatch(ApprovalBatch entity)
        {

            // A null entity returns this value without touching the database.
            int resultId = Constants.NegativeOneValue;

            if (entity != null)
            {

                // An ID of 5 goes to the update procedure, while 0 or a negative ID goes to
                // insert. Both branches use Convert.ToInt32, which gives 0 for a null scalar and
                // throws on DBNull or a non-numeric value.
                if (entity.ID > 0)
                {

                    DynamicParameters p = WrapeObjectUpdate(entity);

                    object obj = DataAccessDapper.ExecuteScalar(false, Procedures.solranex_ApprovalBatchUpdate.ToString(), p);

                    resultId = Convert.ToInt32(obj);
                }
                else
                {

                    DynamicParameters p = WrapeObjectInsert(entity);

                    object obj = DataAccessDapper.ExecuteScalar(false, Procedures.solranex_ApprovalBatchInsert.ToString(), p);

                    resultId = Convert.ToInt32(obj);
                }
            }

            return resultId;
        }

        public static decimal GetTotalAMSAmountByBatchID(int id)
        {
            DynamicParameters p = new DynamicParameters();
            p.Add("@BatchID", id);
            // Convert.ToDecimal turns a null scalar into 0, but a DBNull result throws.
            var result = DataAccessDapper.ExecuteScalar(true, Procedures.solranex_GetTotalAMSAmountByBatchID.ToString(), p);

            return Convert.ToDecimal(result);
        }
        /// <summary>
        /// Only ID, status, checker, update date, reject reason and AMS ID are sent, so maker,
        /// count, batch number, settle flag, parent and create date are not changed through
        /// SaveApprovalBatch.
        /// </summary>
        private static DynamicParameters WrapeObjectUpdate(ApprovalBatch objectModel)
        {
            DynamicParameters p = new DynamicParameters();
            p.Add(ApprovalBatchDBHelper.Id, objectModel.ID);
            p.Add(ApprovalBatchDBHelper.Status, objectModel.Status);
            p.Add(ApprovalBatchDBHelper.CheckerId, objectModel.CheckerId);
            p.Add(ApprovalBatchDBHelper.UpdateDate, objectModel.UpdateDate);
            p.Add(ApprovalBatchDBHelper.RejectReason, objectModel.RejectReason);
            p.Add(ApprovalBatchDBHelper.AMSId, objectModel.AMSId);


            return p;
        }

        /// <summary>
        /// No ID or checker fields are sent, so CreateDate and MakerId must already be set on the
        /// entity; the insert's scalar result becomes SaveApprovalBatch's return value.
        /// </summary>
        private static DynamicParameters WrapeObjectInsert(ApprovalBatch objectModel)
        {
            DynamicParameters p = new DynamicParameters();

            p.Add(ApprovalBatchDBHelper.Status, objectModel.Status);
            p.Add(ApprovalBatchDBHelper.CreateDate, objectModel.CreateDate);
            p.Add(ApprovalBatchDBHelper.MakerId, objectModel.MakerId);
            p.Add(ApprovalBatchDBHelper.Count, objectModel.Count);
            p.Add(ApprovalBatchDBHelper.BatchNo, objectModel.BatchNo);
            p.Add(ApprovalBatchDBHelper.IsSettle, objectModel.IsSettle);
            p.Add(ApprovalBatchDBHelper.ParentId, objectModel.ParentId);

            return p;
        }

    }
}
