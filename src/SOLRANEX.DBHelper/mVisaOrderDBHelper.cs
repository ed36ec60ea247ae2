/*
 * Reads and saves mVisaOrder rows through stored procedures. One read looks up an order by its own
 * id and the other by its mVisaTransactionId. The save updates when Id is positive and inserts
 * otherwise. The two wrappers map amount, date, terminal node, order id, status and
 * mVisaTransactionId, and @Id is added only for the update. Unlike the settlement helper, results
 * are converted with Convert.ToInt64 and returned as long.
 */
using Common.Constants;
using Common.DbPropertyLayer;
using SOLRANEX.Data;
using Dapper;
using System;

namespace SOLRANEX.DBHelper
{
    public class mVisaOrderDBHelper
    {
        private static string Id = "@Id";
        private static string Amount = "@Amount";
        private static string Date = "@Date";
        private static string TerminalNodeId = "@TerminalNodeId";
        private static string OrderId = "@OrderId";
        private static string Status = "@Status";
        private static string mVisaTransactionId = "@mVisaTransactionId";

        /// <summary>
        /// get mVisaOrder
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public static mVisaOrder GetmVisaOrder(long id)
        {
            DynamicParameters p = new DynamicParameters();
            p.Add("@Id", id);
            var oVisaTransaction = DataAccessDapper.SelectSingleObject<mVisaOrder>(true, Procedures.solranex_mVisaOrderSelect.ToString(), p);
            return oVisaTransaction;
        }

        /// <summary>
        /// get mVisaOrder by mVisaTransactionId
        /// </summary>
        /// <param name="mVisaTransactionId"></param>
        /// <returns></returns>
        public static mVisaOrder GetmVisaOrderBymVisaTransactionId(long mVisaTransactionId)
        {
            DynamicParameters p = new DynamicParameters();
            // The literal name is needed here because, inside this method, the long parameter
            // mVisaTransactionId hides the static field of the same name.
            p.Add("@mVisaTransactionId", mVisaTransactionId);
            var oVisaTransaction = DataAccessDapper.SelectSingleObject<mVisaOrder>(true, Procedures.solranex_mVisaOrderSelectBymVisaTransactionId.ToString(), p);
            return oVisaTransaction;
        }


        /// <summary>
        /// save mVisaOrder
        /// </summary>
        /// <param name="entity"></param>
        /// <returns></returns>
        public static long SavemVisaOrder(mVisaOrder entity)
        {
            // The result stays -1 for a null entity, and no procedure is called.
            long resultId = -1;
            if (entity != null)
            {
                // For example, an entity with Id 42 runs the update procedure with @Id = 42, while
                // Id 0 runs the insert procedure without @Id.
                if (entity.Id > 0)
                {
                    DynamicParameters parm = WrapeObjectUpdate(entity);
                    object result = DataAccessDapper.ExecuteScalar(false, Procedures.solranex_mVisaOrderUpdate.ToString(), parm);
                    // Convert.ToInt64 turns a null scalar into 0 in both branches.
                    resultId = Convert.ToInt64(result);
                }
                else
                {
                    DynamicParameters parm = WrapeObjectInsert(entity);
                    object result = DataAccessDapper.ExecuteScalar(false, Procedures.solranex_mVisaOrderInsert.ToString(), parm);
                    resultId = Convert.ToInt64(result);
                }
            }
            return resultId;

        }



        private static DynamicParameters WrapeObjectUpdate(mVisaOrder objectModel)
        {
            DynamicParameters p = new DynamicParameters();
            p.Add(Id, objectModel.Id);
            p.Add(Amount, objectModel.Amount);
            p.Add(Date, objectModel.Date);
            p.Add(TerminalNodeId, objectModel.TerminalNodeId);
            p.Add(OrderId, objectModel.OrderId);
            p.Add(Status, objectModel.Status);
            // Inside these wrappers mVisaTransactionId refers to the static field, so the value is
            // sent under "@mVisaTransactionId".
            p.Add(mVisaTransactionId, objectModel.mVisaTransactionId);
            return p;
        }
        
        private static DynamicParameters WrapeObjectInsert(mVisaOrder objectModel)
        {
            DynamicParameters p = new DynamicParameters();
            p.Add(Amount, objectModel.Amount);
            p.Add(Date, objectModel.Date);
            p.Add(TerminalNodeId, objectModel.TerminalNodeId);
            p.Add(OrderId, objectModel.OrderId);
            p.Add(Status, objectModel.Status);
            p.Add(mVisaTransactionId, objectModel.mVisaTransactionId);
            return p;
        }
        
    }
}
