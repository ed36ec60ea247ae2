/*
 * Reads currencies through the solranex_CurrencySelect stored procedure, which serves both a
 * single lookup by id and a list read.
 */
using Common.DbPropertyLayer;
using SOLRANEX.Data;
using System.Collections.Generic;
using Common.Constants;
using Dapper;

namespace SOLRANEX.DBHelper
{
    public class CurrencyDBHelper
    {
        private static string ID = "@ID";
        private static string DESCRIBTION = "@DESCRIBTION";

        public static Currency GetCurrency(long id)
        {
            var p = new DynamicParameters();
            p.Add("@ID", id);
            var currency = DataAccessDapper.SelectSingleObject<Currency>(true, Procedures.solranex_CurrencySelect.ToString(), p);
            return currency;
        }

        public static List<Currency> GetAllCurrencies()
        {
            // The cast gives var a type so a null can be held. GetCurrency sends a real @ID and
            // reads one row, while this method sends null to the same procedure and reads the
            // result as a list.
            var id = (int?)null;
            var p = new DynamicParameters();
            p.Add("@ID", id);
            var states = DataAccessDapper.SelectList<Currency>(true, Procedures.solranex_CurrencySelect.ToString(), p);
            return states;
        }
    }
}
