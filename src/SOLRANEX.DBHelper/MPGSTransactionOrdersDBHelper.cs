/*
 * Declares an empty helper class whose only member is a parameterless constructor.
 */
using Common.Constants;
using Common.DbPropertyLayer;
using SOLRANEX.Data;
using Dapper;

namespace SOLRANEX.DBHelper
{
    public class MPGSTransactionOrdersDBHelper
    {
        public MPGSTransactionOrdersDBHelper()
        {
        }
        
    }
}
