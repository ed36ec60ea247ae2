/*
 * Pages, inserts and updates records of exported files offered for download, using stored
 * procedures called through DataAccessDapper. Insert and update are separate public methods rather
 * than one save that branches on Id. SaveExportedFilesDownload always inserts and returns the
 * procedure's scalar as a long. UpdateExportedFilesDownload returns the update procedure's scalar
 * as a string.
 */
using Common.Constants;
using Common.DbPropertyLayer;
using Common.Message.ReportMessages;
using Dapper;
using SOLRANEX.Data;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;

namespace SOLRANEX.DBHelper
{
	public class ExportedFilesDownloadsDBHelper
	{

		public static List<SearchExportedFilesDownloadModel> SearchExportedFilesDownloads(SearchExportedFilesDownloadReq request)
		{
			DynamicParameters p = new DynamicParameters();
			p.Add("@DisplayLength", request.DisplayLength, null, null, null);
			p.Add("@DisplayStart", request.DisplayStart, null, null, null);
			p.Add("@SortCol", request.SortCol, null, null, null);
			p.Add("@SortDir", request.SortDir, null, null, null);
			p.Add("@Id", request.Id, null, null, null);
			p.Add("@UserId", request.CurrentUserId, null, null, null);
			p.Add("@Status", request.Status, null, null, null);

			List<SearchExportedFilesDownloadModel> result = DataAccessDapper.SelectList<SearchExportedFilesDownloadModel>(true, Procedures.solranex_ExportedFilesDownloadsSearch.ToString(), p);
			return result;
		}

		public static long SaveExportedFilesDownload(ExportedFilesDownload entity)
		{
			// -1 is returned for a null entity. Otherwise no Id check is made, and every call
			// inserts.
			long id = -1;
			if (entity != null)
			{
				var param = WrapeObjectInsert(entity);
				var addedId = DataAccessDapper.ExecuteScalar(false, Procedures.solranex_ExportedFilesDownloadsInsert.ToString(), param);
				// A null scalar converts to 0 here.
				id = Convert.ToInt64(addedId);
			}
			return id;
		}

		public static string UpdateExportedFilesDownload(ExportedFilesDownload entity)
		{
			// An empty string is returned for a null entity. It is also returned when the
			// procedure returns null, because Convert.ToString gives an empty string for a null
			// object.
			string returnMessage = string.Empty;
			if (entity != null)
			{
				var param = WrapeObjectUpdate(entity);
				var addedId = DataAccessDapper.ExecuteScalar(false, Procedures.solranex_ExportedFilesDownloadsUpdate.ToString(), param);
				returnMessage = Convert.ToString(addedId);
			}
			return returnMessage;
		}

		static string Id = "@Id";
		static string Status = "@Status";
		static string CreateDate = "@CreateDate";
		static string UpdateDate = "@UpdateDate";
		static string UserId = "@UserId";
		static string DisplayLength = "@DisplayLength";
		static string DisplayStart = "@DisplayStart";
		static string SortCol = "@SortCol";
		static string SortDir = "@SortDir";
		static string ExportFileName = "@ExportFileName";
		static string ExportFileFullPath = "@ExportFileFullPath";

		/// <summary>
		/// Update passes the full path, status and update date, and no Id.
		/// </summary>
		static DynamicParameters WrapeObjectUpdate(ExportedFilesDownload objectModel)
		{
			DynamicParameters parameter = new DynamicParameters();
			parameter.Add(ExportFileFullPath, objectModel.ExportFileFullPath, null, null, null);
			parameter.Add(Status, objectModel.Status, null, null, null);
			parameter.Add(UpdateDate, objectModel.UpdateDate, null, null, null);
			return parameter;
		}

		/// <summary>
		/// Insert passes status, create date, user, file name and full path.
		/// </summary>
		static DynamicParameters WrapeObjectInsert(ExportedFilesDownload objectModel)
		{
			DynamicParameters parameter = new DynamicParameters();
			parameter.Add(Status, objectModel.Status, null, null, null);
			parameter.Add(CreateDate, objectModel.CreateDate, null, null, null);
			parameter.Add(UserId, objectModel.UserId, null, null, null);
			parameter.Add(ExportFileName, objectModel.ExportFileName, null, null, null);
			parameter.Add(ExportFileFullPath, objectModel.ExportFileFullPath, null, null, null);
			return parameter;
		}

	}
}
