/*
 * Reads, searches, deletes and saves exchange rates through stored procedures, with Dapper
 * parameters built per call. Lookups go by id, by currency code, as a full list, or through a
 * paged search that returns its own result type. SaveExchangeRate chooses update or insert from
 * the entity's Id. The private builders map currency name, code, buy and sell into parameters, and
 * the update builder adds @Id. Reads pass true as the first DataAccessDapper argument; delete and
 * save pass false.
 */
using Common.DbPropertyLayer;
using SOLRANEX.Data;
using System;
using System.Collections.Generic;
using Dapper;
using System.Data;
using System.Data.Common;
using Common.Constants;
using Common.Message;
using Common.Message.ExchangeRatesMessages;

namespace SOLRANEX.DBHelper
{
   public class ExchangeRateDBHelper
    {
        private static string Id = "@Id";
        private static string CurrencyName = "@CurrencyName";
        private static string CurrencyCode = "@CurrencyCode";
        private static string Buy = "@Buy";
        private static string Sell = "@Sell";

        public static ExchangeRate GetExchangeRate(long id)
        {
            var pm = new DynamicParameters();
            pm.Add("@Id", id);


            var returnValue = DataAccessDapper.SelectSingleObject<ExchangeRate>(true, Procedures.solranex_ExchangeRateSelect.ToString(), pm);
            return returnValue;
        }

        public static ExchangeRate GetExchangeRateByCurrCode(string exchangeRateByCurrCode)
        {
            var pm = new DynamicParameters();
            // The code string is passed exactly as given, with no trimming or case change here.
            pm.Add("@CurrencyCode", exchangeRateByCurrCode);


            var returnValue = DataAccessDapper.SelectSingleObject<ExchangeRate>(true, Procedures.solranex_ExchangeRateSelectByCurrencyCode.ToString(), pm);
            return returnValue;
        }

        public static List<ExchangeRate> GetAllExchangeRates()
        {
            // GetAllExchangeRates reuses GetExchangeRate's select procedure, passing a null long?
            // for @Id and mapping every returned row into the list.
            long? id = null;
            var pm = new DynamicParameters();
            pm.Add("@Id", id);


            var returnValue = DataAccessDapper.SelectList<ExchangeRate>(true, Procedures.solranex_ExchangeRateSelect.ToString(), pm);
            return returnValue;
        }

        public static bool DeleteExchangeRates(long id)
        {
            var pm = new DynamicParameters();
            pm.Add("@Id", id);

            // Returns whatever bool ExecuteNoneQuery reports; nothing here checks that the id
            // exists first.
            return DataAccessDapper.ExecuteNoneQuery(false, Procedures.solranex_ExchangeRateDelete.ToString(), pm);
        }


        public static long SaveExchangeRate(ExchangeRate entity)
        {
            // A null entity leaves -1 and touches no procedure. Otherwise the procedure's scalar
            // is converted to long, and a null scalar becomes 0.
            long returnValue = -1;
            if (entity != null)
            {
                // Id 5 goes to the update procedure with all five parameters; Id 0 or below goes
                // to insert, which has no @Id.
                if (entity.Id > 0)
                {
                    var pm = WrapeObjectUpdate(entity);
                    var result = DataAccessDapper.ExecuteScalar(false, Procedures.solranex_ExchangeRateUpdate.ToString(), pm);
                    returnValue = Convert.ToInt64(result);
                }
                else
                {
                    var pm = WrapeObjectInsert(entity);
                    var result = DataAccessDapper.ExecuteScalar(false, Procedures.solranex_ExchangeRateInsert.ToString(), pm);
                    returnValue = Convert.ToInt64(result);

                }
            }

            return returnValue;
        }

        /// <summary>
        /// Rows map to SearchExchangeRate, not ExchangeRate. Paging and sort values are added
        /// first, then the code and name filters exactly as the request holds them.
        /// </summary>
        public static List<SearchExchangeRate> SearchExchangeRate(SearchExchangeRateReq request)
        {
            var pm = new DynamicParameters();
            pm.Add("@DisplayLength", request.DisplayLength);
            pm.Add("@DisplayStart", request.DisplayStart);
            pm.Add("@SortCol", request.SortCol);
            pm.Add("@SortDir", request.SortDir);

            pm.Add("@CurrencyCode", request.CurrencyCode);
            pm.Add("@CurrencyName", request.CurrencyName);


            var returnValue = DataAccessDapper.SelectList<SearchExchangeRate>(true, Procedures.solranex_ExchangeRateSearch.ToString(), pm);
            return returnValue;

        }

        private static DynamicParameters WrapeObjectUpdate(ExchangeRate objectModel)
        {
            var pm = new DynamicParameters();
            pm.Add(Id, objectModel.Id, null, ParameterDirection.Input);
            pm.Add(CurrencyName, objectModel.CurrencyName, null, ParameterDirection.Input);
            pm.Add(CurrencyCode, objectModel.CurrencyCode, null, ParameterDirection.Input);
            pm.Add(Buy, objectModel.Buy, null, ParameterDirection.Input);
            pm.Add(Sell, objectModel.Sell, null, ParameterDirection.Input);

            return pm;
        }
        private static DynamicParameters WrapeObjectInsert(ExchangeRate objectModel)
        {
            var pm = new DynamicParameters();         
            pm.Add(CurrencyName, objectModel.CurrencyName, null, ParameterDirection.Input);
            pm.Add(CurrencyCode, objectModel.CurrencyCode, null, ParameterDirection.Input);
            pm.Add(Buy, objectModel.Buy, null, ParameterDirection.Input);
            pm.Add(Sell, objectModel.Sell, null, ParameterDirection.Input);
          

            return pm;
        }
    }
}
