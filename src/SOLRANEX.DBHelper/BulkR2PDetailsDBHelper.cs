/*
 * Reads, searches and saves bulk R2P detail rows through stored procedures, passing values to them
 * as Dapper parameter bags. Reads hand their filters or paging request to the procedure unchanged
 * and return the rows it yields. The save path picks update or insert by the entity's Id, builds a
 * different parameter set for each, and returns the procedure's scalar as a long.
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
public class BulkR2PDetailsDBHelper
{
/// <summary>
/// These names feed only WrapeObjectUpdate and WrapeObjectInsert, and the text of each must match a
/// parameter the procedure declares; being public static and not readonly, any reassignment applies
/// to every later save.
/// </summary>
public static string Id = "@Id";
public static string ReceiverId = "@ReceiverId";
public static string BulkR2PMasterId = "@BulkR2PMasterId";
public static string TransactionAmount = "@TransactionAmount";
public static string TipsEnabled = "@TipsEnabled";
public static string FixedConvenienceFees = "@FixedConvenienceFees";
public static string PercentageConvenienceFees = "@PercentageConvenienceFees";
public static string BillNumber = "@BillNumber";
public static string MobileNumber = "@MobileNumber";
public static string StoreLabel = "@StoreLabel";
public static string LoyaltyNumber = "@LoyaltyNumber";
public static string ReferenceLabel = "@ReferenceLabel";
public static string CustomerLabel = "@CustomerLabel";
public static string TerminalLabel = "@TerminalLabel";
public static string PurposeOfTransaction = "@PurposeOfTransaction";
public static string ValidationMessage = "@ValidationMessage";
public static string InsertionMessage = "@InsertionMessage";
public static string RecordStatus = "@RecordStatus";
public static string UpdateDate = "@UpdateDate";
public static string CreateDate = "@CreateDate";
public static string QROrderId = "@QROrderId";
public static string RowNum = "@RowNum";
public static string TransactionReference = "@TransactionReference";

		/// <summary>
		/// Both filters are nullable and are added as they are, so a null id or master id reaches
		/// the procedure as a null parameter; these names are literals, not the fields above.
		/// </summary>
		public static List<BulkR2PDetails> GetBulkR2PDetails(long? id, long? bulkR2PMasterId)
		{
			DynamicParameters p = new DynamicParameters();
			p.Add("@Id", id);
			p.Add("@BulkR2PMasterId", bulkR2PMasterId);

			List<BulkR2PDetails> results = DataAccessDapper.SelectList<BulkR2PDetails>(true, Procedures.solranex_BulkR2PDetailsSelect.ToString(), p);
			return results;
		}
		
        public static List<BulkR2PDetailsSearch> SearchBulkR2PDetails(SearchBulkR2PDetailsReq request)
		{
			DynamicParameters p = new DynamicParameters();
			p.Add("@DisplayLength", request.DisplayLength);
			p.Add("@DisplayStart", request.DisplayStart);
			p.Add("@SortCol", request.SortCol);
			p.Add("@SortDir", request.SortDir);
			p.Add("@BulkR2PMasterId", request.BulkR2PMasterId);
			p.Add("@MerchantRefId", request.MerchantRefId);
			p.Add("@UserId", request.CurrentUserId);
			p.Add("@ReceiverId", request.ReceiverId);
			p.Add("@Status", request.Status);
			p.Add("@ValidRecord", request.ValidRecord);

			List<BulkR2PDetailsSearch> results = DataAccessDapper.SelectList<BulkR2PDetailsSearch>(true, Procedures.solranex_BulkR2PDetailsSearch.ToString(), p);
			return results;
		}
		
		/// <summary>
		/// A null entity returns -1 with no database call. An Id above zero, such as 42, takes the
		/// update path, while 0 or a negative Id takes the insert path. Convert.ToInt64 turns a
		/// null scalar into 0 and throws for DBNull or non-numeric results.
		/// </summary>
		public static long SaveBulkR2PDetails(BulkR2PDetails entity)
		{
			long lastId = -1;
			if (entity != null)
			{
				if (entity.Id > 0)
				{
					DynamicParameters p = WrapeObjectUpdate(entity);
					object objlastId = DataAccessDapper.ExecuteScalar(false, Procedures.solranex_BulkR2PDetailsUpdate.ToString(), p);
					lastId = Convert.ToInt64(objlastId);
				}
				else
				{
					DynamicParameters p = WrapeObjectInsert(entity);
					object objlastId = DataAccessDapper.ExecuteScalar(false, Procedures.solranex_BulkR2PDetailsInsert.ToString(), p);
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
		private static DynamicParameters WrapeObjectUpdate(BulkR2PDetails objectModel)
		{
			// No amount, fee, label or receiver value is passed on update, so changing those on
			// the entity has no effect through this path.
			DynamicParameters p = new DynamicParameters();
			p.Add(Id, objectModel.Id);
			p.Add(ValidationMessage, objectModel.ValidationMessage);
			p.Add(InsertionMessage, objectModel.InsertionMessage);
			p.Add(RecordStatus, objectModel.RecordStatus);
			p.Add(UpdateDate, objectModel.UpdateDate);
			p.Add(QROrderId, objectModel.QROrderId);

			return p;
		}
		
		/// <summary>
		/// use when insert in database
		/// </summary>
		/// <param name="objectModel"></param>
		/// <returns></returns>
		private static DynamicParameters WrapeObjectInsert(BulkR2PDetails objectModel)
		{
			// Id is not sent, and neither are InsertionMessage, UpdateDate or QROrderId, so values
			// set on the entity for those fields are dropped at insert.
			DynamicParameters p = new DynamicParameters();
			p.Add(BulkR2PMasterId, objectModel.BulkR2PMasterId);
			p.Add(ReceiverId, objectModel.ReceiverId);
			p.Add(TransactionAmount, objectModel.TransactionAmount);
			p.Add(TipsEnabled, objectModel.TipsEnabled);
			p.Add(FixedConvenienceFees, objectModel.FixedConvenienceFees);
			p.Add(PercentageConvenienceFees, objectModel.PercentageConvenienceFees);
			p.Add(BillNumber, objectModel.BillNumber);
			p.Add(MobileNumber, objectModel.MobileNumber);
			p.Add(StoreLabel, objectModel.StoreLabel);
			p.Add(LoyaltyNumber, objectModel.LoyaltyNumber);
			p.Add(ReferenceLabel, objectModel.ReferenceLabel);
			p.Add(CustomerLabel, objectModel.CustomerLabel);
			p.Add(TerminalLabel, objectModel.TerminalLabel);
			p.Add(PurposeOfTransaction, objectModel.PurposeOfTransaction);
			p.Add(ValidationMessage, objectModel.ValidationMessage);
			p.Add(RecordStatus, objectModel.RecordStatus);
			p.Add(CreateDate, objectModel.CreateDate);
			p.Add(RowNum, objectModel.RowNum);
			p.Add(TransactionReference, objectModel.TransactionReference);

			return p;
		}
	}
}
