/*
 * Lists a merchant's terminals together with their types by running one stored procedure that
 * takes the merchant reference id as its only parameter.
 */
using System.Collections.Generic;
using Common.Constants;
using Common.DbPropertyLayer;
using Dapper;
using SOLRANEX.Data;

namespace SOLRANEX.DBHelper
{
    public static class TerminalWithTypeDbHepler
    {
        public static List<TerminalWithType> GetAllMerchantTerminalsWithTypes(int merchantRefId)
        {
            DynamicParameters p = new DynamicParameters();
            p.Add("@MerchantRefId", merchantRefId);
            List<TerminalWithType> results = DataAccessDapper.SelectList<TerminalWithType>(true, Procedures.Solranex_GetAllMerchantTerminalsWithTypes.ToString(), p);
            return results;
        }
    }
}
