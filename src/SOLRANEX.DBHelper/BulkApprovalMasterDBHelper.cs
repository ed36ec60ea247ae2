/*
 * Loads, pages and saves bulk-approval master records through stored procedures called with
 * DataAccessDapper. GetBulkApprovalMaster fetches one object by id. SearchBulkApprovalMaster
 * passes grid paging, sort and filter values. SaveBulkApprovalMaster chooses insert or update from
 * entity.Id and builds its parameters with the private WrapeObject helpers and the parameter-name
 * fields below them.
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
    public class BulkApprovalMasterDBHelper
    {
		public static BulkApprovalMaster GetBulkApprovalMaster(long id)
		{
			DynamicParameters p = new DynamicParameters();
			p.Add("@Id", id, null, null, null);

			// SelectSingleObject maps the procedure's result to one BulkApprovalMaster. What comes
			// back when no row matches depends on DataAccessDapper.
			BulkApprovalMaster result = DataAccessDapper.SelectSingleObject<BulkApprovalMaster>(true, Procedures.solranex_BulkApprovalMasterSelect.ToString(), p);
			return result;
		}

		public static List<BulkApprovalMasterModel> SearchBulkApprovalMaster(SearchBulkApprovalMasterReq request)
		{
			DynamicParameters p = new DynamicParameters();
			p.Add("@DisplayLength", request.DisplayLength, null, null, null);
			p.Add("@DisplayStart", request.DisplayStart, null, null, null);
			p.Add("@SortCol", request.SortCol, null, null, null);
			p.Add("@SortDir", request.SortDir, null, null, null);
			// The request's Id is passed as a filter together with the user and status values, and
			// CurrentUserId is sent as @UserId.
			p.Add("@Id", request.Id, null, null, null);
			p.Add("@UserId", request.CurrentUserId, null, null, null);
			p.Add("@Status", request.Status, null, null, null);

			List<BulkApprovalMasterModel> result = DataAccessDapper.SelectList<BulkApprovalMasterModel>(true, Procedures.solranex_BulkApprovalMasterSearch.ToString(), p);
			return result;
		}

		public static long SaveBulkApprovalMaster(BulkApprovalMaster entity)
		{
			// The result stays -1 when entity is null, and no procedure is called.
			long id = -1;
			if (entity != null)
			{
				// An Id of 0 or below means a new master, so Id 7 is updated and Id 0 is inserted.
				// In both cases the returned scalar is converted to long, and a null scalar
				// becomes 0.
				if (entity.Id > 0)
				{
					var param = WrapeObjectUpdate(entity);
					var addedId = DataAccessDapper.ExecuteScalar(false, Procedures.solranex_BulkApprovalMasterUpdate.ToString(), param);
					id = Convert.ToInt64(addedId);
				}
				else
				{
					var param = WrapeObjectInsert(entity);
					var addedId = DataAccessDapper.ExecuteScalar(false, Procedures.solranex_BulkApprovalMasterInsert.ToString(), param);
					id = Convert.ToInt64(addedId);
				}
			}
			return id;
		}

		static string Id = "@Id";
		static string Status = "@Status";
		static string CreateDate = "@CreateDate";
		static string UpdateDate = "@UpdateDate";
		static string UserId = "@UserId";
		static string ApprovalsCount = "@ApprovalsCount";
		static string ActionTypeId = "@ActionTypeId";

		/// <summary>
		/// Update passes only Id, Status and UpdateDate.
		/// </summary>
		static DynamicParameters WrapeObjectUpdate(BulkApprovalMaster objectModel)
		{
			DynamicParameters parameter = new DynamicParameters();
			parameter.Add(Id, objectModel.Id, null, null, null);
			parameter.Add(Status, objectModel.Status, null, null, null);
			parameter.Add(UpdateDate, objectModel.UpdateDate, null, null, null);
			return parameter;
		}

		/// <summary>
		/// Insert passes status, create date, owning user, approval count and action type, but no
		/// Id.
		/// </summary>
		static DynamicParameters WrapeObjectInsert(BulkApprovalMaster objectModel)
		{
			DynamicParameters parameter = new DynamicParameters();
			parameter.Add(Status, objectModel.Status, null, null, null);
			parameter.Add(CreateDate, objectModel.CreateDate, null, null, null);
			parameter.Add(UserId, objectModel.UserId, null, null, null);
			parameter.Add(ApprovalsCount, objectModel.ApprovalsCount, null, null, null);
			parameter.Add(ActionTypeId, objectModel.ActionTypeId, null, null, null);
			return parameter;
		}
	}
}
