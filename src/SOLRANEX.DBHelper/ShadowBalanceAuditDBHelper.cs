/*
 * Lists shadow balance audit entries for a paged, sorted and filtered search, and inserts single
 * audit entries, each through its own stored procedure. The search maps a request object straight
 * onto procedure parameters. The insert returns the procedure's scalar converted to a long.
 */
using Dapper;
using System;
using System.Collections.Generic;
using SOLRANEX.Data;
using Common.Message.Framework.core;
using Common.Message.Framework.UserManagement;
using Common.Message.Framework.AuditLog;
using Common.DbPropertyLayer;
using Common.Exceptions;
using Common.Constants;
using Common.Exceptions.Messages.Common;
using Common.Message;
using Common.Message.BalanceManagement;
using System.Data.SqlClient;

namespace SOLRANEX.DBHelper
{
    public class ShadowBalanceAuditDBHelper
    {
        static string MerchantRefId = "@MerchantRefId";
        static string AuditMessage = "@AuditMessage";
        static string CreateDate = "@CreateDate";
        static string OriginalTrxnId = "@OriginalTrxnId";
        static string MethodId = "@MethodId";
        static string TransactionTypeId = "@TransactionTypeId";
        public static List<SearchBalanceAudit> GetShadowBalanceAudit(SearchBalanceManagementReq request)
        {
            // DisplayStart and DisplayLength carry the page window, and SortCol and SortDir carry
            // the ordering. The date range goes in as @fromDate and @toDate. A null request throws
            // before any database call is made.
            DynamicParameters p = new DynamicParameters();
            p.Add("@DisplayLength", request.DisplayLength);
            p.Add("@DisplayStart", request.DisplayStart);
            p.Add("@SortCol", request.SortCol);
            p.Add("@SortDir", request.SortDir);
            p.Add("@bankId", request.BankId);
            p.Add("@MerchantRefId", request.MerchantRefId);
            p.Add("@fromDate", request.StartDate);
            p.Add("@toDate", request.EndDate);
            p.Add("@MethodId", request.MethodId);
            p.Add("@TransactionTypeId", request.TransactionTypeId);
            List<SearchBalanceAudit> balanceAudits = DataAccessDapper.SelectList<SearchBalanceAudit>(true, Procedures.solranex_GetShadowBalanceAudit.ToString(), p);

            return balanceAudits;
        }
        public static Int64 ShadowBalanceAuditInsert(ShadowBalanceAudit audit)
        {
            // audit is not checked for null, unlike the save methods in the other helpers, so a
            // null audit fails inside WrapeObject instead of returning -1. A null scalar converts
            // to 0.
            object val = DataAccessDapper.ExecuteScalar(false, Procedures.solranex_ShadowBalanceAuditInsert.ToString(), WrapeObject(audit));
            return Convert.ToInt64(val);
        }
        private static DynamicParameters WrapeObject(ShadowBalanceAudit entity)
        {
            DynamicParameters objParam = new DynamicParameters();
            objParam.Add(MerchantRefId, entity.MerchantRefId);
            objParam.Add(AuditMessage, entity.AuditMessage);
            // CreateDate is copied from the entity; nothing here stamps the current time.
            objParam.Add(CreateDate, entity.CreateDate);
            objParam.Add(OriginalTrxnId, entity.OriginalTrxnId);
            objParam.Add(MethodId, entity.MethodId);
            objParam.Add(TransactionTypeId, entity.TransactionTypeId);
            return objParam;
        }
    }
}
