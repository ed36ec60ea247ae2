/*
 * Reads and saves refund details tied to a transaction through stored procedures. The lookup binds
 * a transaction id and returns one mapped object. The save method picks update or insert from the
 * entity's Id and returns the procedure's scalar as a long, or -1 for a null entity. The wrappers
 * build the parameters for each path, and only the update one sends @Id.
 */
namespace SOLRANEX.DBHelper
{
    using System;
    using Common.Constants;
    using Common.DbPropertyLayer;
    using SOLRANEX.Data;
    using Dapper;

    public class RefundTransactionDetailsDBHelper
    {
        private static string
           Id = "@Id",
           RefundReason = "@RefundReason",
           RefundSource = "@RefundSource",
           RefundUserCreatorId = "@RefundUserCreatorId",
           OriginalTxnId = "@OriginalTxnId";

        public static Common.DbPropertyLayer.RefundTransactionDetails GetRefundTransactionDetailsByTransactionId(long transactionId)
        {

            DynamicParameters p = new DynamicParameters();
            // @TransactionId is written as a literal here; it is not one of the names in the field
            // list above.
            p.Add("@TransactionId", transactionId);

            var res = DataAccessDapper.SelectSingleObject<Common.DbPropertyLayer.RefundTransactionDetails>(true, Procedures.solranex_RefundTransactionDetailsByTransactionId.ToString(), p);

            return res;
        }

        public static long SaveRefundTransactionDetails(Common.DbPropertyLayer.RefundTransactionDetails entity)
        {
            // Returned as is when entity is null, since neither procedure then runs.
            long res = -1;

            if (entity != null)
            {

                // Id 7 updates the existing refund row; Id 0 inserts a new one, and that
                // procedure's returned scalar becomes the result.
                if (entity.Id > 0)
                {
                    var p = WrapeObjectUpdate(entity);
                    var rs = DataAccessDapper.ExecuteScalar(false, Procedures.solranex_RefundTransactionDetailsUpdate.ToString(), p);
                    // Convert.ToInt64 turns a null scalar into 0, which the caller receives
                    // instead of -1.
                    res = Convert.ToInt64(rs);
                }
                else//insert
                {
                    var p = WrapeObjectInsert(entity);
                    var rs = DataAccessDapper.ExecuteScalar(false, Procedures.solranex_RefundTransactionDetailsInsert.ToString(), p);
                    res = Convert.ToInt64(rs);
                }

            }
            return res;
        }

        #region Wrapers

        private static DynamicParameters WrapeObjectUpdate(Common.DbPropertyLayer.RefundTransactionDetails objectModel)
        {
            DynamicParameters p = new DynamicParameters();
            p.Add(Id, objectModel.Id);
            p.Add(RefundReason, objectModel.RefundReason);
            p.Add(RefundSource, objectModel.RefundSource);
            p.Add(RefundUserCreatorId, objectModel.RefundUserCreatorId);
            p.Add(OriginalTxnId, objectModel.OriginalTxnId);

            return p;
        }

        /// <summary>
        /// Same four fields as the update wrapper without Id.
        /// </summary>
        private static DynamicParameters WrapeObjectInsert(Common.DbPropertyLayer.RefundTransactionDetails objectModel)
        {
            DynamicParameters p = new DynamicParameters();

            p.Add(RefundReason, objectModel.RefundReason);
            p.Add(RefundSource, objectModel.RefundSource);
            p.Add(RefundUserCreatorId, objectModel.RefundUserCreatorId);
            p.Add(OriginalTxnId, objectModel.OriginalTxnId);



            return p;
        }


        #endregion
    }
}
