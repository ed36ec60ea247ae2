/*
 * Builds a Dapper parameter set of filters and runs the solranex_GetCount stored procedure to read
 * one EntityCount row. The CountEntities value is sent as @QueryIdentifier, so one procedure
 * serves several kinds of count.
 */
using Common.DbPropertyLayer;
using Common.Message;
using SOLRANEX.Data;
using System;
using Common.Constants;
using Dapper;
using Framework.Definitions;

namespace SOLRANEX.DBHelper
{
    public class CountDBHelper
    {
        /// <summary>
        /// All nine parameters are added on every call, so zero ids and null optional filters still
        /// reach the procedure as values.
        /// </summary>
        public static EntityCount GetEntityCount(CountEntities id, long bankId = 0, int TerminalTemplateId = 0, int digQRNodeId = 0, int? merchantRefId = null, string userName = null, DateTime? startDate = null, DateTime? endDate = null, int? terminalTypeId =null)
        {
            var p = new DynamicParameters();
            p.Add("@QueryIdentifier", id);
            p.Add("@bankId", bankId);
            p.Add("@TerminalTemplateId", TerminalTemplateId);
            p.Add("@DigQRNodeId", digQRNodeId);
            p.Add("@MerchantRefID", merchantRefId);
            p.Add("@UserName", userName);
            p.Add("@startDate", startDate);
            p.Add("@endDate", endDate);
            p.Add("@TerminalTypeId", terminalTypeId);
            var count = DataAccessDapper.SelectSingleObject<EntityCount>(true, Procedures.solranex_GetCount.ToString(), p);
            return count;
        }        
    }
}
