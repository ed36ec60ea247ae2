/*
 * Saves and reads tokens keyed by an original transaction id, and each call runs a stored
 * procedure from the Procedures enum. SaveTransactionsToken sends the original id, token and
 * create date through the private wrapper. GetTransactionsToken returns one record for a given id.
 */
using Common.Constants;
using Common.DbPropertyLayer;
using Dapper;
using SOLRANEX.Data;
using System;

namespace SOLRANEX.DBHelper
{
    public class TransactionsTokenDBHelper
    {
        private static string OriginalTrxnId = "@OriginalTrxnId";
        private static string Token = "@Token";
        private static string CreateDate = "@CreateDate";

        public static TransactionsToken GetTransactionsToken(long originalTxnId)
        {
            DynamicParameters p = new DynamicParameters();
            p.Add("@originalTxnId", originalTxnId);

            TransactionsToken results = DataAccessDapper.SelectSingleObject<TransactionsToken>(true, Procedures.solranex_TransactionsTokenSelect.ToString(), p);

            return results;
        }

        /// <summary>
        /// There is no null check on entity. The initial -1 is overwritten by the converted scalar
        /// whenever the call returns normally.
        /// </summary>
        public static long SaveTransactionsToken(TransactionsToken entity)
        {
            long result = -1;
            DynamicParameters p = WrapeObjectInsert(entity);
            object obj = DataAccessDapper.ExecuteScalar(false, Procedures.solranex_TransactionsTokenInsert.ToString(), p);
            result = Convert.ToInt64(obj);

            return result;
        }

        private static DynamicParameters WrapeObjectInsert(TransactionsToken objectModel)
        {
            DynamicParameters p = new DynamicParameters();
            p.Add(OriginalTrxnId, objectModel.OriginalTrxnId);
            p.Add(Token, objectModel.Token);
            p.Add(CreateDate, objectModel.CreateDate);
            return p;
        }
    }
}
