/*
 * Reads, counts, searches and saves approval pipeline records by calling stored procedures through
 * DataAccessDapper, each procedure named by the string form of a Procedures value and fed a Dapper
 * DynamicParameters set. Reads pass true as the first DataAccessDapper argument and both save
 * branches pass false. SaveApprovalPipeline picks update or insert from the entity's Id and builds
 * its parameters with WrapeObjectUpdate or WrapeObjectInsert, which differ only in the @Id entry.
 * The three search methods send one identical filter set to three different procedures. The bulk
 * status methods pass their id set as a table-valued parameter of type dbo.MerchantIDList.
 */
using Common.Constants;
using Common.DbPropertyLayer;
using System;
using System.Collections.Generic;
using System.Data;
using Dapper;
using Common.Message.ApprovalPipelineMessages;
using SOLRANEX.Data;

namespace SOLRANEX.DBHelper
{
    public class ApprovalPipelineDBHelper
    {
        /// <summary>
        /// Parameter-name constants shared by the two wrapper methods and some queries; other
        /// parameters in this class are written as string literals, so renaming a constant changes
        /// only the calls that use it.
        /// </summary>
        private const string Id = "@Id";
        private const string MakerId = "@MakerId";
        private const string CheckerId = "@CheckerId";
        private const string CreationDate = "@CreationDate";
        private const string CheckingDate = "@CheckingDate";
        private const string BankId = "@BankId";
        private const string Status = "@Status";
        private const string ActionType = "@ActionType";
        private const string OperationType = "@OperationType";
        private const string RejectReason = "@RejectReason";
        private const string SerializedRequest = "@SerializedRequest";
        private const string OldDataUpdateSerialized = "@OldDataUpdateSerialized";
        private const string ParentId = "@ParentId";
        private const string MagicField = "@MagicField";

        /// <summary>
        /// Looks up one pipeline by id within a single bank. The id is taken as decimal here, while
        /// SaveApprovalPipeline returns long, so callers convert between the two.
        /// </summary>
        public static ApprovalPipeline GetApprovalPipeline(decimal id, long bankId)
        {
            var p = new DynamicParameters();

            p.Add(Id, id);
            p.Add("@BankID", bankId);

            var obj = DataAccessDapper.SelectSingleObject<ApprovalPipeline>(true, Procedures.solranex_ApprovalPipelineSelect.ToString(), p);

            return obj;
        }

        /// <summary>
        /// Counts pipelines matching bank, action type, status and date, returning the procedure's
        /// scalar as an int.
        /// </summary>
        public static int GetApprovalPipelineCount(long bankId, int actionType, int status, DateTime date)
        {
            var p = new DynamicParameters();
            p.Add("@BankID", bankId);
            p.Add(ActionType, actionType);
            p.Add(Status, status);
            p.Add("@Date", date);

            // Convert.ToInt32 turns a null scalar into 0 and throws if the value is outside the
            // int range.
            var result = Convert.ToInt32(DataAccessDapper.ExecuteScalar(true, Procedures.solranex_ApprovalPipelineSelectCount.ToString(), p));
            return result;
        }

        /// <summary>
        /// Finds the pipeline whose parent is the given id, for walking from a record to its child.
        /// </summary>
        public static long? GetChildId(long id)
        {
            var p = new DynamicParameters();

            p.Add(ParentId, id);

            // Convert.ToInt64 maps a null scalar to 0, which the next line then reports as no
            // child.
            var result = Convert.ToInt64(DataAccessDapper.ExecuteScalar(true, Procedures.solranex_ApprovalPipelineChildId.ToString(), p));
            // Any result of zero or below becomes null, so a scalar of 0 or -1 yields null while
            // 42 yields 42.
            return result > 0 ? result : (long?)null;
        }

        /// <summary>
        /// Finds a pipeline by magic field within a bank and operation type; the parameter names
        /// here are lowercase literals, not the class constants.
        /// </summary>
        public static ApprovalPipeline GetApprovalPipelineByMagicField(string magicField, long bankId, int operationType)
        {
            var p = new DynamicParameters();

            p.Add("@magicField", magicField);
            p.Add("@bankId", bankId);
            p.Add("@operationType", operationType);

            var obj = DataAccessDapper.SelectSingleObject<ApprovalPipeline>(true, Procedures.solranex_ApprovalPipelineSelectByMagicField.ToString(), p);

            return obj;
        }

        /// <summary>
        /// Sets one status on every pipeline whose id is a row in IDs; the DataTable's columns must
        /// match the dbo.MerchantIDList table type or the call fails.
        /// </summary>
        public static void UpdateApprovalPipelineStatus(DataTable IDs, int Status)
        {
            var p = new DynamicParameters();

            p.Add("@IDs", IDs.AsTableValuedParameter("dbo.MerchantIDList"));
            // The method parameter named Status hides the constant of the same name, so the
            // class-qualified form is needed to get the "@Status" name, while the bare Status is
            // the int value.
            p.Add(ApprovalPipelineDBHelper.Status, Status);

            // The scalar is stored but never read, so nothing reports how many rows changed.
            var result = DataAccessDapper.ExecuteScalar(true, Procedures.solranex_UpdateApprovalPipelineStatus.ToString(), p);

        }

        /// <summary>
        /// Returns true when the procedure's scalar, read as a long, is above zero for the given id
        /// set; the IDs table follows the same dbo.MerchantIDList shape as in
        /// UpdateApprovalPipelineStatus.
        /// </summary>
        public static bool IsApprovalPipelineNotWaiting(DataTable IDs)
        {
            var p = new DynamicParameters();

            p.Add("@IDs", IDs.AsTableValuedParameter("dbo.MerchantIDList"));

            var result = DataAccessDapper.ExecuteScalar(true, Procedures.solranex_IsApprovalPipelineNotWaiting.ToString(), p);
            // The scalar goes through ToString and long.Parse, so a null result throws
            // NullReferenceException and a non-numeric one throws FormatException.
            return long.Parse(result.ToString()) > 0;
        }

        /// <summary>
        /// Save Approval Pipeline Object
        /// </summary>
        /// <param name="entity">Approval Pipeline Object</param>
        public static long SaveApprovalPipeline(ApprovalPipeline entity)
        {
            // Stays -1 when entity is null; in that case no procedure runs and -1 is returned.
            var result = -1L;
            if (entity != null)
            {
                // A positive Id marks an existing record and takes the update path; an Id of 0 or
                // below takes the insert path, which sends no @Id at all.
                if (entity.Id > 0)
                {
                    var p = WrapeObjectUpdate(entity);
                    var resultObj = DataAccessDapper.ExecuteScalar(false, Procedures.solranex_ApprovalPipelineUpdate.ToString(), p);
                    // The update procedure's scalar is returned as the result; a null scalar
                    // converts to 0.
                    result = Convert.ToInt64(resultObj);
                }
                else
                {
                    var p = WrapeObjectInsert(entity);
                    var resultObj = DataAccessDapper.ExecuteScalar(false, Procedures.solranex_ApprovalPipelineInsert.ToString(), p);
                    // The insert procedure's scalar becomes the result the same way, with null
                    // converting to 0.
                    result = Convert.ToInt64(resultObj);
                }
            }

            return result;
        }

        /// <summary>
        /// Sends paging (DisplayLength, DisplayStart), sort column and direction, and every filter
        /// from the request, returning SearchApprovalPipeline rows. A null request throws
        /// NullReferenceException on the first property read.
        /// </summary>
        public static List<SearchApprovalPipeline> SearchApprovalPipelines(SearchApprovalPipelineReq request)
        {
            var p = new DynamicParameters();

            p.Add("@DisplayLength", request.DisplayLength);
            p.Add("@DisplayStart", request.DisplayStart);
            p.Add("@SortCol", request.SortCol);
            p.Add("@SortDir", request.SortDir);
            p.Add(ApprovalPipelineDBHelper.BankId, request.BankId);
            p.Add("@PipelineId", request.PipelineId);
            // The request's CurrentUserId goes out as @UserId, apart from the maker and checker
            // user filters.
            p.Add("@UserId", request.CurrentUserId);
            p.Add("@MakerUserId", request.MakerUserId);
            p.Add("@CheckerUserId", request.CheckerUserId);
            p.Add("@MerchantRefId", request.MerchantRefId);
            p.Add("@ModuleId", request.ModuleId);
            p.Add("@CreationDateFrom", request.CreationDateFrom);
            p.Add("@CreationDateTo", request.CreationDateTo);
            p.Add("@StatusId", request.StatusId);
            p.Add(ApprovalPipelineDBHelper.MagicField, request.MagicField);
            p.Add(ApprovalPipelineDBHelper.OperationType, request.OperationType);
            p.Add(ApprovalPipelineDBHelper.ActionType, request.ActionType);
            p.Add("@IsAggregatorRequest", request.IsAggregatorRequest);
            p.Add("@ActionTypeList", request.ActionTypeList);
            p.Add("@OperationTypeList", request.OperationTypeList);
            p.Add("@BulkBatchID", request.BulkBatchID);

            var resultList = DataAccessDapper.SelectList<SearchApprovalPipeline>(true, Procedures.solranex_ApprovalPipelineSearch.ToString(), p);

            return resultList;
        }


        /// <summary>
        /// Sends exactly the same parameters as SearchApprovalPipelines and differs only in the
        /// procedure called; a change to the filter set must be made in all three search methods to
        /// keep them aligned.
        /// </summary>
        public static List<SearchApprovalPipeline> SearchApprovalPipelinesGrid(SearchApprovalPipelineReq request)
        {
            var p = new DynamicParameters();

            p.Add("@DisplayLength", request.DisplayLength);
            p.Add("@DisplayStart", request.DisplayStart);
            p.Add("@SortCol", request.SortCol);
            p.Add("@SortDir", request.SortDir);
            p.Add(ApprovalPipelineDBHelper.BankId, request.BankId);
            p.Add("@PipelineId", request.PipelineId);
            p.Add("@UserId", request.CurrentUserId);
            p.Add("@MakerUserId", request.MakerUserId);
            p.Add("@CheckerUserId", request.CheckerUserId);
            p.Add("@MerchantRefId", request.MerchantRefId);
            p.Add("@ModuleId", request.ModuleId);
            p.Add("@CreationDateFrom", request.CreationDateFrom);
            p.Add("@CreationDateTo", request.CreationDateTo);
            p.Add("@StatusId", request.StatusId);
            p.Add(ApprovalPipelineDBHelper.MagicField, request.MagicField);
            p.Add(ApprovalPipelineDBHelper.OperationType, request.OperationType);
            p.Add(ApprovalPipelineDBHelper.ActionType, request.ActionType);
            p.Add("@IsAggregatorRequest", request.IsAggregatorRequest);
            p.Add("@ActionTypeList", request.ActionTypeList);
            p.Add("@OperationTypeList", request.OperationTypeList);
            p.Add("@BulkBatchID", request.BulkBatchID);

            var resultList = DataAccessDapper.SelectList<SearchApprovalPipeline>(true, Procedures.solranex_ApprovalPipelineSearchGrid.ToString(), p);

            return resultList;
        }

        /// <summary>
        /// Same parameter set again, but the procedure's rows map to SearchApprovalPipelineId
        /// instead of SearchApprovalPipeline.
        /// </summary>
        public static List<SearchApprovalPipelineId> SearchApprovalPipelinesIds(SearchApprovalPipelineReq request)
        {
            var p = new DynamicParameters();

            p.Add("@DisplayLength", request.DisplayLength);
            p.Add("@DisplayStart", request.DisplayStart);
            p.Add("@SortCol", request.SortCol);
            p.Add("@SortDir", request.SortDir);
            p.Add(ApprovalPipelineDBHelper.BankId, request.BankId);
            p.Add("@PipelineId", request.PipelineId);
            p.Add("@UserId", request.CurrentUserId);
            p.Add("@MakerUserId", request.MakerUserId);
            p.Add("@CheckerUserId", request.CheckerUserId);
            p.Add("@MerchantRefId", request.MerchantRefId);
            p.Add("@ModuleId", request.ModuleId);
            p.Add("@CreationDateFrom", request.CreationDateFrom);
            p.Add("@CreationDateTo", request.CreationDateTo);
            p.Add("@StatusId", request.StatusId);
            p.Add(ApprovalPipelineDBHelper.MagicField, request.MagicField);
            p.Add(ApprovalPipelineDBHelper.OperationType, request.OperationType);
            p.Add(ApprovalPipelineDBHelper.ActionType, request.ActionType);
            p.Add("@IsAggregatorRequest", request.IsAggregatorRequest);
            p.Add("@ActionTypeList", request.ActionTypeList);
            p.Add("@OperationTypeList", request.OperationTypeList);
            p.Add("@BulkBatchID", request.BulkBatchID);

            var resultList = DataAccessDapper.SelectList<SearchApprovalPipelineId>(true, Procedures.solranex_ApprovalPipelineIdsSearch.ToString(), p);

            return resultList;
        }


        protected static DynamicParameters WrapeObjectUpdate(ApprovalPipeline objectModel)
        {
            var p = new DynamicParameters();

            p.Add(Id, objectModel.Id);
            p.Add(MakerId, objectModel.MakerId);
            p.Add(CheckerId, objectModel.CheckerId);
            p.Add(CreationDate, objectModel.CreationDate);
            p.Add(CheckingDate, objectModel.CheckingDate);
            p.Add(BankId, objectModel.BankId);
            p.Add(ActionType, objectModel.ActionType);
            p.Add(Status, objectModel.Status);
            p.Add(OperationType, objectModel.OperationType);
            p.Add(RejectReason, objectModel.RejectReason);
            p.Add(SerializedRequest, objectModel.SerializedRequest);
            p.Add(OldDataUpdateSerialized, objectModel.OldDataUpdateSerialized);
            p.Add(ParentId, objectModel.ParentId);
            p.Add(MagicField, objectModel.MagicField);
            return p;
        }

        protected static DynamicParameters WrapeObjectInsert(ApprovalPipeline objectModel)
        {
            var p = new DynamicParameters();

            p.Add(MakerId, objectModel.MakerId);
            p.Add(CheckerId, objectModel.CheckerId);
            p.Add(CreationDate, objectModel.CreationDate);
            p.Add(CheckingDate, objectModel.CheckingDate);
            p.Add(BankId, objectModel.BankId);
            p.Add(ActionType, objectModel.ActionType);
            p.Add(Status, objectModel.Status);
            p.Add(OperationType, objectModel.OperationType);
            p.Add(RejectReason, objectModel.RejectReason);
            p.Add(SerializedRequest, objectModel.SerializedRequest);
            p.Add(OldDataUpdateSerialized, objectModel.OldDataUpdateSerialized);
            p.Add(ParentId, objectModel.ParentId);
            p.Add(MagicField, objectModel.MagicField);

            return p;
        }
    }
}
