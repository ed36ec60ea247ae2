/*
 * Loads and inserts point detail records, which link a point transaction and a card transaction
 * with redeemed touch points and the total amounts by point and by card. GetPointDetail passes
 * both nullable ids to the select procedure. SavePointDetail packs a model through
 * WrapeObjectInsert and returns the insert procedure's scalar as a long.
 */
using Common.DbPropertyLayer;
using Dapper;
using Common.Constants;
using SOLRANEX.Data;
using System;

namespace SOLRANEX.DBHelper
{
    /// <summary>
    /// DB helper class that implements database calls for table: PointDetail.
    /// </summary>
    public class PointDetailDBHelper
    {
        //Column Names: 
        private const string PointTransactionId = "@PointTransactionId";
        private const string CardTransactionId = "@CardTransactionId";
        private const string RedeemedTouchPoints = "@RedeemedTouchPoints";
        private const string TotalAmountByPoint = "@TotalAmountByPoint";
        private const string TotalAmountByCard = "@TotalAmountByCard";
        
        public static PointDetail GetPointDetail(long? pointTransactionId, long? cardTransactionId)
        {
            DynamicParameters p = new DynamicParameters();
            p.Add(PointTransactionId, pointTransactionId);
            p.Add(CardTransactionId, cardTransactionId);
            PointDetail pointDetail = DataAccessDapper.SelectSingleObject<PointDetail>(true, Procedures.solranex_PointDetailSelect.ToString(), p);
            return pointDetail;
        }
        public static long SavePointDetail(PointDetail entity)
        {
            // Stays -1 when entity is null, and no database call is made, so callers can tell that
            // case apart from a converted result. A null scalar converts to 0, not -1.
            long result = -1;
            if (entity != null)
            {
                DynamicParameters p = WrapeObjectInsert(entity);
                object o = DataAccessDapper.ExecuteScalar(false, Procedures.solranex_PointDetailInsert.ToString(), p);
                result = Convert.ToInt64(o);
            }
            return result;
        }

        /// <summary>
        /// It is protected rather than private, so a derived class can reuse the same insert
        /// parameter set.
        /// </summary>
        protected static DynamicParameters WrapeObjectInsert(PointDetail objectModel)
        {
            DynamicParameters p = new DynamicParameters();
            p.Add(PointTransactionId, objectModel.PointTransactionId);
            p.Add(CardTransactionId, objectModel.CardTransactionId);
            p.Add(RedeemedTouchPoints, objectModel.RedeemedTouchPoints);
            p.Add(TotalAmountByCard, objectModel.TotalAmountByCard);
            p.Add(TotalAmountByPoint, objectModel.TotalAmountByPoint);

            return p;
        }
    }
}
