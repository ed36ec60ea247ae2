/*
 * Saves transaction fee rows through stored procedures. The save method builds Dapper parameters
 * with one of two private wrap methods, then calls the update procedure when the entity has a
 * positive Id and the insert procedure otherwise.
 */
using Dapper;
using System;
using Common.DbPropertyLayer;
using Common.Constants;
using SOLRANEX.Data;

namespace SOLRANEX.DBHelper
{
	public class TransactionFeeDBHelper
	{
		static string Id = "@Id";
		static string Amount = "@Amount";
		static string TransactionId = "@TransactionId";
		static string Date = "@Date";
		static string FeeType = "@FeeType";
		/// <summary>
		/// Returns -1 for a null entity. For example, an entity with Id 7 goes to the update
		/// procedure and one with Id 0 goes to insert. In both cases the procedure's scalar result
		/// is converted to long.
		/// </summary>
		public static long SaveTransactionFee(TransactionFee entity)
		{
			Int64 returnValue = -1;
			if (entity != null)
			{
				if (entity.Id > 0)
				{
					var p = WrapeObjectUpdate(entity);
					var retunValue = DataAccessDapper.ExecuteScalar(false, Procedures.solranex_TransactionFeeUpdate.ToString(), p);
					returnValue = Convert.ToInt64(retunValue);
				}
				else
				{
					var p = WrapeObjectInsert(entity);
					var retunValue = DataAccessDapper.ExecuteScalar(false, Procedures.solranex_TransactionFeeInsert.ToString(), p);
					returnValue = Convert.ToInt64(retunValue);
				}
			}
			return returnValue;
		}
		private static DynamicParameters WrapeObjectUpdate(TransactionFee objectModel)
		{
			var p = new DynamicParameters();
				p.Add(Id, objectModel.Id);
				p.Add(Amount, objectModel.Amount);
				p.Add(TransactionId, objectModel.TransactionId);
				p.Add(Date, objectModel.Date);
				p.Add(FeeType, objectModel.FeeType);
			return p;
		}
		private static DynamicParameters WrapeObjectInsert(TransactionFee objectModel)
		{
			var p = new DynamicParameters();
				p.Add(Amount, objectModel.Amount);
				p.Add(TransactionId, objectModel.TransactionId);
				p.Add(Date, objectModel.Date);
				p.Add(FeeType, objectModel.FeeType);
			return p;
		}
	}
}
