/*
 * Reads and writes AMS balance audit records through stored procedures called with Dapper
 * parameters. GetAMSBalanceAudit copies a search request's paging, sort and filter values into
 * parameters and returns the matching rows. SaveAMSBalanceLog builds insert parameters with
 * WrapeObjectInsert, runs the insert procedure and returns its scalar result as an Int64. The
 * parameter names used by the insert are kept in the static string fields.
 */
using Common.Constants;
using Common.DbPropertyLayer;
using Common.Message.BalanceManagement;
using Dapper;
using SOLRANEX.Data;
using System;
using System.Collections.Generic;

namespace SOLRANEX.DBHelper
{
    public class AMSBalanceAuditDBHelper
    {
        private static String AuditId = "@AuditId";
        private static String AMSBalanceId = "@AMSBalanceId";
        private static String AuditMessage = "@AuditMessage";
        private static String CreateDate = "@CreateDate";

        /// <summary>
        /// Each request value is passed unchanged, with no checks here, so a StartDate later than
        /// EndDate or a negative DisplayStart reaches the procedure as it is.
        /// </summary>
        public static List<SearchBalanceAudit> GetAMSBalanceAudit(SearchBalanceManagementReq request)
        {
            DynamicParameters p = new DynamicParameters();
            p.Add("@DisplayLength", request.DisplayLength);
            p.Add("@DisplayStart", request.DisplayStart);
            p.Add("@SortCol", request.SortCol);
            p.Add("@SortDir", request.SortDir);
            p.Add("@bankId", request.BankId);
            p.Add("@MerchantRefId", request.MerchantRefId);
            p.Add("@fromDate", request.StartDate);
            p.Add("@toDate", request.EndDate);
     
            List<SearchBalanceAudit> t = DataAccessDapper.SelectList<SearchBalanceAudit>(true, 
                                            Procedures.solranex_GetAMSBalanceAudit.ToString(), p);
            return t;
        }

        /// <summary>
        /// Convert.ToInt64 turns the scalar result into the returned id, so a null result comes
        /// back as 0.
        /// </summary>
        public static Int64 SaveAMSBalanceLog(AMSBalanceAudit entity)
        {

            DynamicParameters wrapObj = WrapeObjectInsert(entity);
            var ins = DataAccessDapper.ExecuteScalar(false, Procedures.solranex_AMSBalanceAuditInsert.ToString(), wrapObj);
            Int64 id = Convert.ToInt64(ins);
             

            return id;
        }

        /// <summary>
        /// Only three parameters are sent. CreateDate comes from the local clock (DateTime.Now) at
        /// the moment of the call, not from the entity.
        /// </summary>
        private static DynamicParameters WrapeObjectInsert(AMSBalanceAudit objectModel)
        {
            DynamicParameters pDp = new DynamicParameters();
            pDp.Add(AMSBalanceAuditDBHelper.AuditMessage, objectModel.AuditMessage);
            pDp.Add(AMSBalanceAuditDBHelper.CreateDate, DateTime.Now);
            pDp.Add(AMSBalanceAuditDBHelper.AMSBalanceId, objectModel.AMSBalanceId);
            
            return pDp;
        }
    }
}
