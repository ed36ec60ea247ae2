/*
 * Fetches the full list of transaction types from one stored procedure that takes no parameters,
 * using the SelectList overload that has no parameter argument.
 */
using Common.Constants;
using Common.DbPropertyLayer;
using SOLRANEX.Data;
using System.Collections.Generic;

namespace SOLRANEX.DBHelper
{
    public class TransactionTypeLookupDBHelper
    {
        public static List<TransactionTypes> GetTransactionTypes()
        {
            List<TransactionTypes> results = DataAccessDapper.SelectList<TransactionTypes>(true, Procedures.solranex_GetTransactionTypes.ToString());
            return results;
        }
    }
}
