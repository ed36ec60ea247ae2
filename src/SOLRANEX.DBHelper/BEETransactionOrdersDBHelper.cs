/*
 * Reads and updates BEE transaction order rows through stored procedures called via
 * DataAccessDapper. The list read sends no parameters, while the update builds a two-value
 * parameter set from an order and returns the procedure's scalar result as a long.
 */
using System.Collections.Generic;
using Common.Constants;
using Common.DbPropertyLayer;
using Dapper;
using SOLRANEX.Data;

namespace SOLRANEX.DBHelper
{
    public class BEETransactionOrdersDBHelper
    {
        /// <summary>
        /// These are parameter names with the leading @ kept as part of the string, and only
        /// WrapeObjectUpdate uses them.
        /// </summary>
        private static string TransactionNo = "@TransactionNo";
        private static string BEETransactionNo = "@BEETransactionNo";

        public static List<BEETransactionOrder> GetBEETransactionOrdersIncTrxn()
        {
            List<BEETransactionOrder> entities = DataAccessDapper.SelectList<BEETransactionOrder>(true, Procedures.solranex_BEETransactionOrdersIncTrxn.ToString());
            return entities;
        }
        public static long BEETransactionOrdersUpdate(BEETransactionOrder entity)
        {
            long id = -1;
            if (entity != null)
            {
                // Only an existing order with TransactionNo above 0 is written, and there is no
                // insert branch. An order with TransactionNo 0 therefore returns -1 without
                // calling the database.
                if (entity.TransactionNo > 0)//update
                {
                    DynamicParameters parametersUpdate = WrapeObjectUpdate(entity);
                    object objId = DataAccessDapper.ExecuteScalar(false, Procedures.solranex_BEETransactionOrdersUpdate.ToString(), parametersUpdate);
                    id = System.Convert.ToInt64(objId);
                }
            }
            return id;
        }

        private static DynamicParameters WrapeObjectUpdate(BEETransactionOrder objectModel)
        {
            DynamicParameters rv = new DynamicParameters();
            rv.Add(TransactionNo, objectModel.TransactionNo);
            rv.Add(BEETransactionNo, objectModel.BEETransactionNo);
            return rv;
        }


    }
}
