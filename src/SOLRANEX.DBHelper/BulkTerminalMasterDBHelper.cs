/*
 * Loads, pages and saves bulk-terminal upload records by calling stored procedures through
 * DataAccessDapper. A new record sends the uploaded file's name and path, its bank, its user and
 * its terminal count. A save with an existing Id sends only status and update date. Search
 * forwards paging and sort values along with bank, user and status filters. The save helpers take
 * parameter names from the static string fields, which must match the procedures' parameter names.
 */
using Common.Constants;
using Common.DbPropertyLayer;
using Common.Message.TerminalMessages;
using Dapper;
using SOLRANEX.Data;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;

namespace SOLRANEX.DBHelper
{
	public class BulkTerminalMasterDBHelper
	{
		public static BulkTerminalMaster GetBulkTerminalMaster(long id)
		{
			DynamicParameters p = new DynamicParameters();
			p.Add("@Id", id, null, null, null);

			BulkTerminalMaster result = DataAccessDapper.SelectSingleObject<BulkTerminalMaster>(true, Procedures.solranex_BulkTerminalMasterSelect.ToString(), p);
			return result;
		}

		/// <summary>
		/// BankId is passed along with the paging, sort, Id, user and status values. A null request
		/// throws before any call is made.
		/// </summary>
		public static List<BulkTerminalMasterModel> SearchBulkTerminalMaster(SearchBulkTerminalMasterReq request)
		{
			DynamicParameters p = new DynamicParameters();
			p.Add("@DisplayLength", request.DisplayLength, null, null, null);
			p.Add("@DisplayStart", request.DisplayStart, null, null, null);
			p.Add("@SortCol", request.SortCol, null, null, null);
			p.Add("@SortDir", request.SortDir, null, null, null);
			p.Add("@Id", request.Id, null, null, null);
			p.Add("@BankId", request.BankId, null, null, null);
			p.Add("@UserId", request.CurrentUserId, null, null, null);
			p.Add("@Status", request.Status, null, null, null);

			List<BulkTerminalMasterModel> result = DataAccessDapper.SelectList<BulkTerminalMasterModel>(true, Procedures.solranex_BulkTerminalMasterSearch.ToString(), p);
			return result;
		}

		public static long SaveBulkTerminalMaster(BulkTerminalMaster entity)
		{
			// -1 marks a null entity, and no database call happens in that case.
			long id = -1;
			if (entity != null)
			{
				// Entities with an Id of 0 or below are inserted, while Id 15 would go to the
				// update procedure. The scalar result is converted to long, and a null scalar
				// gives 0.
				if (entity.Id > 0)
				{
					var param = WrapeObjectUpdate(entity);
					var addedId = DataAccessDapper.ExecuteScalar(false, Procedures.solranex_BulkTerminalMasterUpdate.ToString(), param);
					id = Convert.ToInt64(addedId);
				}
				else
				{
					var param = WrapeObjectInsert(entity);
					var addedId = DataAccessDapper.ExecuteScalar(false, Procedures.solranex_BulkTerminalMasterInsert.ToString(), param);
					id = Convert.ToInt64(addedId);
				}
			}
			return id;
		}

		/// <summary>
		/// The search method writes its parameter names as literals, so renaming one of these
		/// fields does not affect it.
		/// </summary>
		static string Id = "@Id";
		static string FileName = "@FileName";
		static string FilePath = "@FilePath";
		static string Status = "@Status";
		static string CreateDate = "@CreateDate";
		static string UpdateDate = "@UpdateDate";
		static string UserId = "@UserId";
		static string BankId = "@BankId";
		static string DisplayLength = "@DisplayLength";
		static string DisplayStart = "@DisplayStart";
		static string SortCol = "@SortCol";
		static string SortDir = "@SortDir";
		static string TerminalCount = "@TerminalCount";

		/// <summary>
		/// Update passes only Id, Status and UpdateDate. File, bank and count values are sent only
		/// by the insert wrapper.
		/// </summary>
		static DynamicParameters WrapeObjectUpdate(BulkTerminalMaster objectModel)
		{
			DynamicParameters parameter = new DynamicParameters();
			parameter.Add(Id, objectModel.Id, null, null, null);
			parameter.Add(Status, objectModel.Status, null, null, null);
			parameter.Add(UpdateDate, objectModel.UpdateDate, null, null, null);
			return parameter;
		}

		/// <summary>
		/// Insert sends file name and path, status, create date, user, bank and terminal count,
		/// with no Id.
		/// </summary>
		static DynamicParameters WrapeObjectInsert(BulkTerminalMaster objectModel)
		{
			DynamicParameters parameter = new DynamicParameters();
			parameter.Add(FileName, objectModel.FileName, null, null, null);
			parameter.Add(FilePath, objectModel.FilePath, null, null, null);
			parameter.Add(Status, objectModel.Status, null, null, null);
			parameter.Add(CreateDate, objectModel.CreateDate, null, null, null);
			parameter.Add(UserId, objectModel.UserId, null, null, null);
			parameter.Add(BankId, objectModel.BankId, null, null, null);
			parameter.Add(TerminalCount, objectModel.TerminalCount, null, null, null);
			return parameter;
		}

	}
}
