/*
 * Reads and writes QR order rows through stored procedures, using Dapper's DynamicParameters and
 * the DataAccessDapper helper. Five lookups each fetch a single order, either by one key or by a
 * combined merchant reference, terminal and reference id, and one more returns a list of order
 * details by order id. Saving sends the entity to the update or insert procedure according to its
 * Id. The two private wrap methods build the parameter sets from the shared parameter-name fields.
 */
using Dapper;
using System;
using System.Collections.Generic;
using Common.DbPropertyLayer;
using Common.Constants;
using SOLRANEX.Data;

namespace SOLRANEX.DBHelper
{
	public class QROrderDBHelper
	{
		/// <summary>
		/// Parameter names used only by the wrap methods; the lookup methods spell their names as
		/// literals, so renaming a field here does not affect any lookup.
		/// </summary>
		static string Id = "@Id";
		static string mVisaOrderId = "@mVisaOrderId";
		static string PWMSTxnId = "@PWMSTxnId";
		static string Validity = "@Validity";
		static string MerchantReference = "@MerchantReference";
		static string MerchantRefId = "@MerchantRefId";
		static string TerminalNodeId = "@TerminalNodeId";
		static string OrderId = "@OrderId";
		static string BillNumber = "@BillNumber";
		static string AdditionalDataField = "@AdditionalDataField";
		static string TransactionId = "@TransactionId";
		static string TransactionReference = "@TransactionReference";
		static string ReqTerminalNodeId = "@ReqTerminalNodeId";
		static string OrderSource = "@OrderSource";
		public static QROrder GetQROrderByTransactionId(long transactionId)
		{
			var p = new DynamicParameters();
			p.Add("@TransactionId", transactionId);
			QROrder record = DataAccessDapper.SelectSingleObject<QROrder>(true, Procedures.solranex_QROrderSelectByTransactionId.ToString(), p);
			return record;
		}
		public static QROrder GetQROrder(long id)
		{
			var p = new DynamicParameters();
			p.Add("@Id", id);
			QROrder record = DataAccessDapper.SelectSingleObject<QROrder>(true, Procedures.solranex_QROrderSelect.ToString(), p);
			return record;
		}
		public static QROrder GetQROrderBymVisaOrderId(long mVisaOrderId)
		{
			var p = new DynamicParameters();
			p.Add("@mVisaOrderId", mVisaOrderId);
			QROrder record = DataAccessDapper.SelectSingleObject<QROrder>(true, Procedures.solranex_QROrderSelectBymVisaOrderId.ToString(), p);
			return record;
		}
		public static QROrder GetQROrderByPWMSTxnId(long PWMSTxnId)
		{
			var p = new DynamicParameters();
			p.Add("@PWMSTxnId", PWMSTxnId);
			QROrder record = DataAccessDapper.SelectSingleObject<QROrder>(true, Procedures.solranex_QROrderSelectByPWMSTxnId.ToString(), p);
			return record;
		}
		/// <summary>
		/// Unlike the other lookups, this returns a list of QROrderDetails rather than a single
		/// QROrder, so one order id can yield several rows, passed back as SelectList returns them.
		/// </summary>
		public static List<QROrderDetails> GetQROrderByOrderId(string OrderId)
		{
			var p = new DynamicParameters();
			p.Add("@OrderId", OrderId);
			List<QROrderDetails> record = DataAccessDapper.SelectList<QROrderDetails>(true, Procedures.solranex_QROrderSelectByOrderId.ToString(), p);
			return record;
		}

		/// <summary>
		/// Matches on all three values together: the merchant reference string, its MerchantRefId
		/// and the terminal node id, so the same reference under another terminal is a different
		/// lookup.
		/// </summary>
		public static QROrder GetQROrderByMerchantReference(string MerchantReference, int MerchantRefId, int terminalNodeId)
		{
			var p = new DynamicParameters();
			p.Add("@MerchantReference", MerchantReference);
			p.Add("@MerchantRefId", MerchantRefId);
			p.Add("@TerminalNodeId", terminalNodeId);
			QROrder record = DataAccessDapper.SelectSingleObject<QROrder>(true, Procedures.solranex_QROrderSelectByMerchantReference.ToString(), p);
			return record;
		}
		/// <summary>
		/// Returns -1 when the entity is null, without calling the database. An Id greater than
		/// zero selects the update procedure, and an Id of 0 or below selects insert. Whatever
		/// scalar the procedure returns is converted with Convert.ToInt64, so the returned number
		/// is whatever that procedure selects back.
		/// </summary>
		public static long SaveQROrder(QROrder entity)
		{
			Int64 returnValue = -1;
			if (entity != null)
			{
				if (entity.Id > 0)
				{
					var p = WrapeObjectUpdate(entity);
					var retunValue = DataAccessDapper.ExecuteScalar(false, Procedures.solranex_QROrderUpdate.ToString(), p);
					returnValue = Convert.ToInt64(retunValue);
				}
				else
				{
					var p = WrapeObjectInsert(entity);
					var retunValue = DataAccessDapper.ExecuteScalar(false, Procedures.solranex_QROrderInsert.ToString(), p);
					returnValue = Convert.ToInt64(retunValue);
				}
			}
			return returnValue;
		}
		private static DynamicParameters WrapeObjectUpdate(QROrder objectModel)
		{
			var p = new DynamicParameters();
				p.Add(Id, objectModel.Id);
				p.Add(mVisaOrderId, objectModel.mVisaOrderId);
				p.Add(PWMSTxnId, objectModel.PWMSTxnId);
				p.Add(Validity, objectModel.Validity);
				p.Add(MerchantReference, objectModel.MerchantReference);
				p.Add(MerchantRefId, objectModel.MerchantRefId);
				p.Add(TerminalNodeId, objectModel.TerminalNodeId);
				p.Add(OrderId, objectModel.OrderId);
				p.Add(BillNumber, objectModel.BillNumber);
				p.Add(AdditionalDataField, objectModel.AdditionalDataField);
				p.Add(TransactionId, objectModel.TransactionId);
				p.Add(TransactionReference, objectModel.TransactionReference);
				p.Add(ReqTerminalNodeId, objectModel.ReqTerminalNodeId);
				p.Add(OrderSource, objectModel.OrderSource);
			return p;
		}
		private static DynamicParameters WrapeObjectInsert(QROrder objectModel)
		{
			var p = new DynamicParameters();
				p.Add(mVisaOrderId, objectModel.mVisaOrderId);
				p.Add(PWMSTxnId, objectModel.PWMSTxnId);
				p.Add(Validity, objectModel.Validity);
				p.Add(MerchantReference, objectModel.MerchantReference);
				p.Add(MerchantRefId, objectModel.MerchantRefId);
				p.Add(TerminalNodeId, objectModel.TerminalNodeId);
				p.Add(OrderId, objectModel.OrderId);
				p.Add(BillNumber, objectModel.BillNumber);
				p.Add(AdditionalDataField, objectModel.AdditionalDataField);
				p.Add(TransactionId, objectModel.TransactionId);
				p.Add(TransactionReference, objectModel.TransactionReference);
				p.Add(ReqTerminalNodeId, objectModel.ReqTerminalNodeId);
				p.Add(OrderSource, objectModel.OrderSource);
			return p;
		}
	}
}
