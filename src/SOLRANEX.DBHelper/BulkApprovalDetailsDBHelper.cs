/*
 * Reads, pages and saves bulk-approval detail rows by calling stored procedures through
 * DataAccessDapper, with a new DynamicParameters set built for each call. The read methods pass
 * every filter even when it is null, so the procedure does the filtering. SaveBulkApprovalDetails
 * chooses update or insert from entity.Id and builds its parameters with the WrapeObject helpers.
 * Those helpers take their parameter names from the static string fields, which must match the
 * names the procedures expect.
 */
using Common.Constants;
using Common.DbPropertyLayer;
using Common.Message.ApprovalPipelineMessages;
using Common.Message.ReportMessages;
using Common.Message.TerminalMessages;
using Dapper;
using SOLRANEX.Data;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;

namespace SOLRANEX.DBHelper
{
    public class BulkApprovalDetailsDBHelper
    {
        /// <summary>
        /// Both filters are optional. A null filter is still added to the parameter set, so the
        /// select procedure decides whether it narrows the result.
        /// </summary>
        public static List<BulkApprovalDetails> GetBulkApprovalDetails(long? Id = null, long? BulkApprovalMasterId = null)
        {
            DynamicParameters p = new DynamicParameters();
            p.Add("@Id", Id, null, null, null);
            p.Add("@BulkApprovalMasterId", BulkApprovalMasterId, null, null, null);

            List<BulkApprovalDetails> result = DataAccessDapper.SelectList<BulkApprovalDetails>(true, Procedures.solranex_BulkApprovalDetailsSelect.ToString(), p);
            return result;
        }

        public static List<BulkApprovalDetailsModel> SearchBulkApprovalDetails(SearchBulkApprovalDetailsReq request)
        {
            DynamicParameters p = new DynamicParameters();
            p.Add("@DisplayLength", request.DisplayLength, null, null, null);
            p.Add("@DisplayStart", request.DisplayStart, null, null, null);
            p.Add("@SortCol", request.SortCol, null, null, null);
            p.Add("@SortDir", request.SortDir, null, null, null);
            p.Add("@BulkApprovalMasterId", request.BulkApprovalMasterId, null, null, null);
            p.Add("@UserId", request.CurrentUserId, null, null, null);
            p.Add("@Status", request.Status, null, null, null);
            p.Add("@ValidRecord", request.ValidRecord, null, null, null);


			List<BulkApprovalDetailsModel> result = DataAccessDapper.SelectList<BulkApprovalDetailsModel>(true, Procedures.solranex_BulkApprovalDetailsSearch.ToString(), p);
            return result;
        }

        public static long SaveBulkApprovalDetails(BulkApprovalDetails entity)
        {
            // -1 is returned only when entity is null, and in that case nothing reaches the
            // database.
            long id = -1;
            if (entity != null)
            {
                // An Id of 0 or below counts as new: Id 42 goes to the update procedure and Id 0
                // goes to insert.
                if (entity.Id > 0)
                {
                    var param = WrapeObjectUpdate(entity);
                    var addedId = DataAccessDapper.ExecuteScalar(false, Procedures.solranex_BulkApprovalDetailsUpdate.ToString(), param);
                    // The method returns whatever scalar the procedure returns. Convert.ToInt64
                    // turns a null scalar into 0.
                    id = Convert.ToInt64(addedId);
                }
                else
                {
                    var param = WrapeObjectInsert(entity);
					var addedId = DataAccessDapper.ExecuteScalar(false, Procedures.solranex_BulkApprovalDetailsInsert.ToString(), param);
                    id = Convert.ToInt64(addedId);
                }
            }
            return id;
        }

        /// <summary>
        /// These are the procedure parameter names. They are public and not readonly, so an
        /// assignment anywhere else changes every later save.
        /// </summary>
        public static string Id = "@Id";
        public static string BulkApprovalMasterId = "@BulkApprovalMasterId";
        public static string ValidationMessage = "@ValidationMessage";
        public static string InsertionMessage = "@InsertionMessage";
        public static string RecordStatus = "@RecordStatus";
        public static string CreateDate = "@CreateDate";
        public static string UpdateDate = "@UpdateDate";
		public static string RowNum = "@RowNum";
		public static string ApprovalID = "@ApprovalID";

		/// <summary>
		/// Update sends only Id, InsertionMessage, RecordStatus and UpdateDate. No other values of
		/// the entity are passed.
		/// </summary>
		static DynamicParameters WrapeObjectUpdate(BulkApprovalDetails objectModel)
        {
            DynamicParameters parameter = new DynamicParameters();
            parameter.Add(Id, objectModel.Id, null, null, null);
            parameter.Add(InsertionMessage, objectModel.InsertionMessage, null, null, null);
            parameter.Add(RecordStatus, objectModel.RecordStatus, null, null, null);
            parameter.Add(UpdateDate, objectModel.UpdateDate, null, null, null);
            return parameter;
        }

        /// <summary>
        /// Insert sends the master id, record status, create date and approval id. Id is not sent.
        /// </summary>
        static DynamicParameters WrapeObjectInsert(BulkApprovalDetails objectModel)
        {
            DynamicParameters parameter = new DynamicParameters();
            parameter.Add(BulkApprovalMasterId, objectModel.BulkApprovalMasterId, null, null, null);
            parameter.Add(RecordStatus, objectModel.RecordStatus, null, null, null);
            parameter.Add(CreateDate, objectModel.CreateDate, null, null, null);
            parameter.Add(ApprovalID, objectModel.ApprovalId, null, null, null);
            return parameter;
        }
    }
}
