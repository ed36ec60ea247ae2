/*
 * Fetches State rows as a list by calling the country/state select procedure with @Id set to a
 * database null instead of a specific key.
 */
using Common.Constants;
using Common.DbPropertyLayer;
using Dapper;
using SOLRANEX.Data;
using System.Collections.Generic;

namespace SOLRANEX.DBHelper
{

    public class StateDBHelper
    {
        public static List<State> GetAllState()
        {
            long? id = null;
            var p = new DynamicParameters();
            p.Add("@Id", id);
            var transactionRouteDetail = DataAccessDapper.SelectList<State>(true, Procedures.solranex_CountryStateSelect.ToString(), p);
            return transactionRouteDetail;
        }

    }
}
