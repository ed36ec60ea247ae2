/*
 * Reads, searches and saves bulk R2P master records that hold a file name and path, a status, a
 * user, a merchant reference and an R2P count. Values reach stored procedures as Dapper
 * parameters. Saving picks update or insert by Id and returns the procedure's scalar as a long,
 * and the private name fields feed only the two wrappers.
 */
using Common.Constants;
using Common.DbPropertyLayer;
using Common.Message.MerchantMessages;
using Dapper;
using SOLRANEX.Data;
using System;
using System.Collections.Generic;

namespace SOLRANEX.DBHelper
{
public class BulkR2PMasterDBHelper
{
private static string Id = "@Id";
private static string FileName = "@FileName";
private static string FilePath = "@FilePath";
private static string Status = "@Status";
private static string CreateDate = "@CreateDate";
private static string UpdateDate = "@UpdateDate";
private static string UserId = "@UserId";
private static string MerchantRefId = "@MerchantRefId";
private static string R2PCount = "@R2PCount";

		/// <summary>
		/// The result of SelectSingleObject is returned as it is; this method adds no handling for
		/// an id that matches nothing.
		/// </summary>
		public static BulkR2PMaster GetBulkR2PMaster(long id)
		{
			DynamicParameters p = new DynamicParameters();
			p.Add("@Id", id);

			BulkR2PMaster result = DataAccessDapper.SelectSingleObject<BulkR2PMaster>(true, Procedures.solranex_BulkR2PMasterSelect.ToString(), p);
			return result;
		}
		
        public static List<BulkR2PMasterModel> SearchBulkR2PMaster(SearchBulkR2PMasterReq request)
		{
			DynamicParameters p = new DynamicParameters();
			p.Add("@DisplayLength", request.DisplayLength);
			p.Add("@DisplayStart", request.DisplayStart);
			p.Add("@SortCol", request.SortCol);
			p.Add("@SortDir", request.SortDir);
			p.Add("@Id", request.Id);
			p.Add("@MerchantRefId", request.MerchantRefId);
			p.Add("@UserId", request.CurrentUserId);
			p.Add("@Status", request.Status);

			List<BulkR2PMasterModel> results = DataAccessDapper.SelectList<BulkR2PMasterModel>(true, Procedures.solranex_BulkR2PMasterSearch.ToString(), p);
			return results;
		}
		
		/// <summary>
		/// A null entity returns -1 at once, an Id above zero updates and any other Id inserts, and
		/// a null scalar becomes 0.
		/// </summary>
		public static long SaveBulkR2PMaster(BulkR2PMaster entity)
		{
			long lastId = -1;
			if (entity != null)
			{
				if (entity.Id > 0)
				{
					DynamicParameters p = WrapeObjectUpdate(entity);
					object objlastId = DataAccessDapper.ExecuteScalar(false, Procedures.solranex_BulkR2PMasterUpdate.ToString(), p);
					lastId = Convert.ToInt64(objlastId);
				}
				else
				{
					DynamicParameters p = WrapeObjectInsert(entity);
					object objlastId = DataAccessDapper.ExecuteScalar(false, Procedures.solranex_BulkR2PMasterInsert.ToString(), p);
					lastId = Convert.ToInt64(objlastId);
				}
			}

			return lastId;
		}
		
		/// <summary>
		/// use when to update database  object
		/// </summary>
		/// <param name="objectModel"></param>
		/// <returns></returns>
		private static DynamicParameters WrapeObjectUpdate(BulkR2PMaster objectModel)
		{
			// Only Id, Status and UpdateDate are passed, so file, user, merchant and count values
			// set on the entity are not sent when updating.
			DynamicParameters p = new DynamicParameters();
			p.Add(Id, objectModel.Id);
			p.Add(Status, objectModel.Status);
			p.Add(UpdateDate, objectModel.UpdateDate);

			return p;
		}
		
		/// <summary>
		/// use when insert in database
		/// </summary>
		/// <param name="objectModel"></param>
		/// <returns></returns>
		private static DynamicParameters WrapeObjectInsert(BulkR2PMaster objectModel)
		{
			// Id and UpdateDate are omitted here, and CreateDate is sent as the entity holds it.
			DynamicParameters p = new DynamicParameters();
			p.Add(FileName, objectModel.FileName);
			p.Add(FilePath, objectModel.FilePath);
			p.Add(Status, objectModel.Status);
			p.Add(CreateDate, objectModel.CreateDate);
			p.Add(UserId, objectModel.UserId);
			p.Add(MerchantRefId, objectModel.MerchantRefId);
			p.Add(R2PCount, objectModel.R2PCount);

			return p;
		}
	}
}
