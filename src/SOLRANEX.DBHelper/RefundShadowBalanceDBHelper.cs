/*
 * Wraps three refund shadow balance procedures keyed by a transaction id.
 * UpdateRefundShadowBalance sends a transaction's refund amount and method and returns the first
 * row the procedure yields. GetRefundShadowBalance reads the first row for a transaction.
 * RefundShadowBalanceInsert sends only the entity's TxnId and returns the scalar as a long.
 */
using Common.Constants;
using Common.DbPropertyLayer;
using Common.Message.Framework.core;
using Dapper;
using SOLRANEX.Data;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SOLRANEX.DBHelper
{
    public class RefundShadowBalanceDBHelper
    {
        static string TxnId = "@TxnId";

        #region UpdateRefundShadowBalance
        public static UpdateRefundShadowBalance UpdateRefundShadowBalance(RefundShadowBalanceReq req)
        {
            DynamicParameters p = new DynamicParameters();
            p.Add("@TxnId", req.TxnId);
            p.Add("@RefundTrxnAmount", req.RefundTrxnAmount);
            p.Add("@MethodId", req.MethodId);

            List<UpdateRefundShadowBalance> objectModelList = DataAccessDapper.SelectList<UpdateRefundShadowBalance>(false, Procedures.solranex_UpdateRefundShadowBalance.ToString(), p);
            // Only the first row is kept. An empty result gives FirstOrDefault's default value
            // instead of throwing.
            return objectModelList.ToList().FirstOrDefault();
        }
        #endregion

        #region GetRefundShadowBalance
        public static RefundShadowBalance GetRefundShadowBalance(long TxnId)
        {
            DynamicParameters p = new DynamicParameters();
            p.Add("@TxnId", TxnId);

            List<RefundShadowBalance> objectModelList = DataAccessDapper.SelectList<RefundShadowBalance>(true, Procedures.solranex_GetRefundShadowBalance.ToString(), p);
            return objectModelList.ToList().FirstOrDefault();
        }
        #endregion

        #region RefundShadowBalanceInsert
        /// <summary>
        /// refund must not be null, because WrapeObject reads its TxnId without a check. That one
        /// field is all that reaches the procedure.
        /// </summary>
        public static long RefundShadowBalanceInsert(RefundShadowBalance refund)
        {
            object id = DataAccessDapper.ExecuteScalar(false, Procedures.solranex_RefundShadowBalanceInsert.ToString(), WrapeObject(refund));
            return Convert.ToInt64(id);
        }
        #endregion
        
        #region Parameter Warpping Method
        private static DynamicParameters WrapeObject(RefundShadowBalance entity)
        {
            DynamicParameters p = new DynamicParameters();
            p.Add(TxnId, entity.TxnId);
            return p;
        }
        #endregion
    }
}
