/*
 * Loads and saves TransactionLimit rows through stored procedures, passing values in Dapper
 * DynamicParameters built from the static parameter-name fields. SaveTransactionLimit sends an
 * entity with a positive Id to the update procedure through WrapeObjectUpdate. Any other entity
 * goes to the insert procedure through WrapeObjectInsert. The two builders send the same eight
 * limit fields and differ only in @Id.
 */
using Common.DbPropertyLayer;
using Dapper;
using SOLRANEX.Data;
using static Common.Constants.Procedures;

namespace SOLRANEX.DBHelper
{
    public class TransactionLimitDBHelper
    {

        static string Id = "@Id";
        static string MinTxnAmount = "@MinTxnAmount";
        static string MaxTxnLimit = "@MaxTxnLimit";
        static string MaxTxnCountDay = "@MaxTxnCountDay";
        static string TxnOperationHourFrom = "@TxnOperationHourFrom";
        static string TxnOperationHourTo = "@TxnOperationHourTo";
        static string DailyLimitAmount = "@DailyLimitAmount";
        static string MonthlyLimitAmount = "@MonthlyLimitAmount";
        static string MaxLimitForAggregator = "@MaxLimitForAggregator";

        public static TransactionLimit GetTransactionLimit(long id)
        {
            var p = new DynamicParameters();
            p.Add("@Id", id);

            var transactionRouteDetail = DataAccessDapper.SelectSingleObject<TransactionLimit>(true, solranex_TransactionLimitSelect.ToString(), p);
            return transactionRouteDetail;
        }

        /// <summary>
        /// Returns -1 when entity is null and skips the database then. Otherwise it converts the
        /// procedure's scalar result to long, giving 0 for a null scalar and throwing for a
        /// non-numeric one.
        /// </summary>
        public static long SaveTransactionLimit(TransactionLimit entity)
        {
            long lastId = -1;
            if (entity != null)
            {
                // Id 12 goes to the update procedure with @Id 12; Id 0 or -3 goes to the insert,
                // which receives no @Id at all.
                if (entity.Id > 0)
                {
                    var p = WrapeObjectUpdate(entity);
                    object o = DataAccessDapper.ExecuteScalar(false, solranex_TransactionLimitUpdate.ToString(), p);
                    lastId = System.Convert.ToInt64(o);
                }
                else
                {

                    var p = WrapeObjectInsert(entity);
                    object o = DataAccessDapper.ExecuteScalar(false, solranex_TransactionLimitInsert.ToString(), p);
                    lastId = System.Convert.ToInt64(o);
                }
            }
            return lastId;
        }

        private static DynamicParameters WrapeObjectUpdate(TransactionLimit objectModel)
        {
            var p = new DynamicParameters();
            p.Add(Id, objectModel.Id);
            p.Add(MinTxnAmount, objectModel.MinTxnAmount);
            p.Add(MaxTxnLimit, objectModel.MaxTxnLimit);
            p.Add(MaxTxnCountDay, objectModel.MaxTxnCountDay);
            // The operating-hour bounds are passed exactly as held on the entity; no ordering
            // between From and To is checked here.
            p.Add(TxnOperationHourFrom, objectModel.TxnOperationHourFrom);
            p.Add(TxnOperationHourTo, objectModel.TxnOperationHourTo);
            p.Add(DailyLimitAmount, objectModel.DailyLimitAmount);
            p.Add(MonthlyLimitAmount, objectModel.MonthlyLimitAmount);
            p.Add(MaxLimitForAggregator, objectModel.MaxLimitForAggregator);
            return p;
        }

        private static DynamicParameters WrapeObjectInsert(TransactionLimit objectModel)
        {
            var p = new DynamicParameters();
            p.Add(MinTxnAmount, objectModel.MinTxnAmount);
            p.Add(MaxTxnLimit, objectModel.MaxTxnLimit);
            p.Add(MaxTxnCountDay, objectModel.MaxTxnCountDay);
            p.Add(TxnOperationHourFrom, objectModel.TxnOperationHourFrom);
            p.Add(TxnOperationHourTo, objectModel.TxnOperationHourTo);
            p.Add(DailyLimitAmount, objectModel.DailyLimitAmount);
            p.Add(MonthlyLimitAmount, objectModel.MonthlyLimitAmount);
            p.Add(MaxLimitForAggregator, objectModel.MaxLimitForAggregator);

            return p;
        }
    }
}
