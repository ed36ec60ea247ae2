/*
 * Reads and writes mVisa transaction rows through stored procedures, using Dapper's
 * DynamicParameters and the DataAccessDapper helper. Three lookups each fetch a single record, by
 * transaction id, reference number or row Id. Saving picks update or insert from the entity's Id.
 * The two parameter sets differ widely: insert sends thirteen fields, while update sends only the
 * Id, the transaction id and the status id.
 */
using Dapper;
using System;
using Common.DbPropertyLayer;
using Common.Constants;
using SOLRANEX.Data;

namespace SOLRANEX.DBHelper
{
	public class mVisaTransactionDBHelper
	{
		static string Id = "@Id";
		static string B62 = "@B62";
		static string versions = "@versions";
		static string MerchantType = "@MerchantType";
		static string POSEntryMode = "@POSEntryMode";
		static string POSCondCode = "@POSCondCode";
		static string AcquirerCode = "@AcquirerCode";
		static string TransactionId = "@TransactionId";
		static string mVisaMerchantName = "@mVisaMerchantName";
		static string mVisaTerminalName = "@mVisaTerminalName";
		static string ConsumerPAN = "@ConsumerPAN";
		static string ReferenceNumber = "@ReferenceNumber";
		static string StatusId = "@StatusId";
		static string IsShadowBalanceUpdated = "@IsShadowBalanceUpdated";
		public static mVisaTransaction GetmVisaTransactionByTransactionId(long transactionId)
		{
			var p = new DynamicParameters();
			p.Add("@TransactionId", transactionId);
			mVisaTransaction record = DataAccessDapper.SelectSingleObject<mVisaTransaction>(true, Procedures.solranex_mVisaTransactionSelectByTransactionId.ToString(), p);
			return record;
		}
		public static mVisaTransaction GetmVisaTransactionByReferenceNumber(string ReferenceNumber)
		{
			var p = new DynamicParameters();
			p.Add("@ReferenceNumber", ReferenceNumber);
			mVisaTransaction record = DataAccessDapper.SelectSingleObject<mVisaTransaction>(true, Procedures.solranex_mVisaTransactionSelectByReferenceNumber.ToString(), p);
			return record;
		}
		public static mVisaTransaction GetmVisaTransaction(long id)
		{
			var p = new DynamicParameters();
			p.Add("@Id", id);
			mVisaTransaction record = DataAccessDapper.SelectSingleObject<mVisaTransaction>(true, Procedures.solranex_mVisaTransactionSelect.ToString(), p);
			return record;
		}
		/// <summary>
		/// Returns -1 for a null entity without touching the database. An Id above zero selects the
		/// update procedure, so a loaded record with Id 9 and a new StatusId is updated, while an
		/// entity with Id 0 is inserted. The procedure's scalar result comes back converted to
		/// long.
		/// </summary>
		public static long SavemVisaTransaction(mVisaTransaction entity)
		{
			Int64 returnValue = -1;
			if (entity != null)
			{
				if (entity.Id > 0)
				{
					var p = WrapeObjectUpdate(entity);
					var retunValue = DataAccessDapper.ExecuteScalar(false, Procedures.solranex_mVisaTransactionUpdate.ToString(), p);
					returnValue = Convert.ToInt64(retunValue);
				}
				else
				{
					var p = WrapeObjectInsert(entity);
					var retunValue = DataAccessDapper.ExecuteScalar(false, Procedures.solranex_mVisaTransactionInsert.ToString(), p);
					returnValue = Convert.ToInt64(retunValue);
				}
			}
			return returnValue;
		}
		/// <summary>
		/// Only Id, TransactionId and StatusId are sent, so this method passes no changes to any
		/// other property of a loaded record to the update procedure.
		/// </summary>
		private static DynamicParameters WrapeObjectUpdate(mVisaTransaction objectModel)
		{
			var p = new DynamicParameters();
				p.Add(Id, objectModel.Id);
				p.Add(TransactionId, objectModel.TransactionId);
				p.Add(StatusId, objectModel.StatusId);
			return p;
		}
		private static DynamicParameters WrapeObjectInsert(mVisaTransaction objectModel)
		{
			var p = new DynamicParameters();
				p.Add(B62, objectModel.B62);
				p.Add(versions, objectModel.versions);
				p.Add(MerchantType, objectModel.MerchantType);
				p.Add(POSEntryMode, objectModel.POSEntryMode);
				p.Add(POSCondCode, objectModel.POSCondCode);
				p.Add(AcquirerCode, objectModel.AcquirerCode);
				p.Add(TransactionId, objectModel.TransactionId);
				p.Add(mVisaMerchantName, objectModel.mVisaMerchantName);
				p.Add(mVisaTerminalName, objectModel.mVisaTerminalName);
				p.Add(ConsumerPAN, objectModel.ConsumerPAN);
				p.Add(ReferenceNumber, objectModel.ReferenceNumber);
				p.Add(StatusId, objectModel.StatusId);
				p.Add(IsShadowBalanceUpdated, objectModel.IsShadowBalanceUpdated);
			return p;
		}
	}
}
