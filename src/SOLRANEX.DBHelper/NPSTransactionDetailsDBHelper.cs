/*
 * Reads and writes NPS transaction detail rows through stored procedures, using Dapper's
 * DynamicParameters and the DataAccessDapper helper. One lookup fetches a single record by
 * transaction id. The save method chooses the update or insert procedure from the entity's Id and
 * builds its parameters with one of two private wrap methods, which share the parameter-name
 * fields declared at the top.
 */
using Dapper;
using System;
using Common.DbPropertyLayer;
using Common.Constants;
using SOLRANEX.Data;

namespace SOLRANEX.DBHelper
{
	public class NPSTransactionDetailsDBHelper
	{
		/// <summary>
		/// Parameter names shared by both wrap methods, so renaming one here changes what both the
		/// insert and the update calls send.
		/// </summary>
		static string Id = "@Id";
		static string EncryptedCardNo = "@EncryptedCardNo";
		static string TransactionId = "@TransactionId";
		static string CaptureDate = "@CaptureDate";
		static string ExternalReceiptToken = "@ExternalReceiptToken";
		static string Token3D = "@Token3D";
		public static NPSTransactionDetails GetNPSTransactionDetailsTransactionId(long transactionId)
		{
			var p = new DynamicParameters();
			p.Add("@transactionId", transactionId);
			NPSTransactionDetails record = DataAccessDapper.SelectSingleObject<NPSTransactionDetails>(true, Procedures.solranex_NPSTransactionDetailsByTransactionId.ToString(), p);
			return record;
		}
		/// <summary>
		/// Returns -1 for a null entity and makes no database call; otherwise it returns the chosen
		/// procedure's scalar result converted to long. For example, an entity with Id 15 goes to
		/// the update procedure, and one with Id 0 goes to insert.
		/// </summary>
		public static long SaveNPSTransactionDetails(NPSTransactionDetails entity)
		{
			Int64 returnValue = -1;
			if (entity != null)
			{
				if (entity.Id > 0)
				{
					var p = WrapeObjectUpdate(entity);
					var retunValue = DataAccessDapper.ExecuteScalar(false, Procedures.solranex_NPSTransactionDetailsUpdate.ToString(), p);
					returnValue = Convert.ToInt64(retunValue);
				}
				else
				{
					var p = WrapeObjectInsert(entity);
					var retunValue = DataAccessDapper.ExecuteScalar(false, Procedures.solranex_NPSTransactionDetailsInsert.ToString(), p);
					returnValue = Convert.ToInt64(retunValue);
				}
			}
			return returnValue;
		}
		private static DynamicParameters WrapeObjectUpdate(NPSTransactionDetails objectModel)
		{
			var p = new DynamicParameters();
				p.Add(Id, objectModel.Id);
				p.Add(EncryptedCardNo, objectModel.EncryptedCardNo);
				p.Add(TransactionId, objectModel.TransactionId);
				p.Add(CaptureDate, objectModel.CaptureDate);
				p.Add(ExternalReceiptToken, objectModel.ExternalReceiptToken);
				p.Add(Token3D, objectModel.Token3D);
			return p;
		}
		private static DynamicParameters WrapeObjectInsert(NPSTransactionDetails objectModel)
		{
			var p = new DynamicParameters();
				p.Add(EncryptedCardNo, objectModel.EncryptedCardNo);
				p.Add(TransactionId, objectModel.TransactionId);
				p.Add(CaptureDate, objectModel.CaptureDate);
				p.Add(ExternalReceiptToken, objectModel.ExternalReceiptToken);
				p.Add(Token3D, objectModel.Token3D);
			return p;
		}
	}
}
