/*
 * Reads, searches, deletes and saves transaction routes, each carrying a bank, a host reference
 * and a BIN, through stored procedures fed by Dapper DynamicParameters. Single-row reads and the
 * full list share the select procedure. SaveTransactionRoute chooses insert or update from the Id.
 * Searches go through SearchRoutes, and GetTransactionRoutes fills a search request and reuses it.
 * Deletion works either by Id or by the bank and host reference pair.
 */
using Common.DbPropertyLayer;
using Common.Message.TransactionRouteMessages;
using Dapper;
using SOLRANEX.Data;
using System.Collections.Generic;
using static Common.Constants.Procedures;

namespace SOLRANEX.DBHelper
{
    public class TransactionRouteDBHelper
    {

        static string Id = "@Id";
        static string BankId = "@BankId";
        static string HostRefId = "@HostRefId";
        static string Bin = "@Bin";


        public static TransactionRoute GetTransactionRoute(long id)
        {
            var p = new DynamicParameters();
            p.Add("@Id", id);

            var transactionRouteDetail = DataAccessDapper.SelectSingleObject<TransactionRoute>(true, solranex_TransactionRouteSelect.ToString(), p);
            return transactionRouteDetail;
        }

        public static bool DeleteTransactionRoute(long id)
        {
            var p = new DynamicParameters();
            p.Add("@Id", id);
            return DataAccessDapper.ExecuteNoneQuery(false, solranex_TransactionRouteDelete.ToString(), p);

        }

        /// <summary>
        /// Matches rows by bank and host reference together rather than by Id; note that hostRefId
        /// is an int here, not a long.
        /// </summary>
        public static bool DeleteTransactionRoute(long bankId, int hostRefId)
        {
            var p = new DynamicParameters();
            p.Add("@BankId", bankId);
            p.Add("@HostRefId", hostRefId);
            return DataAccessDapper.ExecuteNoneQuery(false, solranex_TransactionRouteDeleteByBankIdAndHostRefId.ToString(), p);
        }

        public static List<TransactionRoute> GetAllRoutes()
        {
            long? id = null;
            var p = new DynamicParameters();
            p.Add("@Id", id);

            var transactionRouteDetail = DataAccessDapper.SelectList<TransactionRoute>(true, solranex_TransactionRouteSelect.ToString(), p);
            return transactionRouteDetail;
        }

        public static List<SearchTransactionRoute> SearchRoutes(SearchTransactionRouteReq request)
        {
            var p = new DynamicParameters();
            p.Add("@DisplayLength", request.DisplayLength);
            p.Add("@DisplayStart", request.DisplayStart);
            p.Add("@SortCol", request.SortCol);
            p.Add("@SortDir", request.SortDir);
            p.Add("@BankId", request.BankId);
            p.Add("@HostRefId", request.HostId);
            p.Add("@Bin", request.Bin);
            p.Add("@merchantRefId", request.MerchantRefId);

            var result = DataAccessDapper.SelectList<SearchTransactionRoute>(true, solranex_TransactionRouteSearch.ToString(), p); return result;
        }

        public static List<SearchTransactionRoute> GetTransactionRoutes(string bin, long? bankId, int merchantRefId = 0)
        {
            // DisplayLength int.MaxValue asks for a single page as large as possible, leaving
            // DisplayStart, the sort fields and HostId at their defaults. For example, bankId 5
            // with the default merchantRefId sends @BankId 5, @merchantRefId 0 and the given bin.
            var p = new SearchTransactionRouteReq { BankId = bankId, Bin = bin, DisplayLength = int.MaxValue, MerchantRefId = merchantRefId };
            var result = SearchRoutes(p); return result;
        }

        /// <summary>
        /// Returns -1 for a null route. Otherwise it inserts when Id is 0 or less and updates when
        /// Id is positive, converting the returned scalar to long, where a null scalar gives 0.
        /// </summary>
        public static long SaveTransactionRoute(TransactionRoute transactionRoute)
        {
            long lastId = -1;
            if (transactionRoute != null)
            {
                if (transactionRoute.Id > 0)
                {
                    var p = WrapeObjectUpdate(transactionRoute);
                    object o = DataAccessDapper.ExecuteScalar(false, solranex_TransactionRouteUpdate.ToString(), p);
                    lastId = System.Convert.ToInt64(o);
                }
                else
                {
                    var p = WrapeObjectInsert(transactionRoute);
                    object o = DataAccessDapper.ExecuteScalar(false, solranex_TransactionRouteInsert.ToString(), p);
                    lastId = System.Convert.ToInt64(o);
                }
            }
            return lastId;
        }

        private static DynamicParameters WrapeObjectUpdate(TransactionRoute objectModel)
        {
            var p = new DynamicParameters();
            p.Add(Id, objectModel.Id);
            p.Add(BankId, objectModel.BankId);
            p.Add(HostRefId, objectModel.HostRefId);
            p.Add(Bin, objectModel.Bin);
            return p;
        }

        private static DynamicParameters WrapeObjectInsert(TransactionRoute objectModel)
        {
            var p = new DynamicParameters();
            p.Add(BankId, objectModel.BankId);
            p.Add(HostRefId, objectModel.HostRefId);
            p.Add(Bin, objectModel.Bin);
            return p;
        }
    }
}
