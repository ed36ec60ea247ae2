/*
 * Reads and writes audit records through stored procedures named by the Procedures enum, turning
 * each call's arguments into Dapper DynamicParameters and handing them to DataAccessDapper. The
 * read methods return a single Audit or AuditactionLog, a list of action logs, or a list of search
 * rows. SaveAudit chooses between update and insert from the entity's id and builds its parameters
 * with the two private wrappers, which share the static parameter-name fields. No state is kept
 * between calls apart from those name strings.
 */
using Common.Constants;
using Common.DbPropertyLayer;
using Common.Message;
using Dapper;
using SOLRANEX.Data;
using System;
using System.Collections.Generic;
using AuditLogMessagess = Common.Message.AuditLogMessagess;

namespace SOLRANEX.DBHelper
{


    public class AuditsDBHelper
    {
        /// <summary>
        /// These are the parameter names shared by the two wrappers, and each one has to match the
        /// stored procedure's parameter name. AuditID is sent only on update.
        /// </summary>
        private static string AuditID = "@AuditID";
        private static string SessionID = "@SessionID";
        private static string IPAddress = "@IPAddress";
        private static string UserName = "@UserName";
        private static string Data = "@Data";
        private static string UserId = "@UserId";

        /// <summary>
        /// Looks up one audit by id. The parameter name is written inline here, but it equals the
        /// AuditID field.
        /// </summary>
        public static Audit GetAudit(long id)
        {
            DynamicParameters p = new DynamicParameters();
            p.Add("@AuditID", id);

            Audit results = DataAccessDapper.SelectSingleObject<Audit>(true, Procedures.solranex_AuditsSelect.ToString(), p);
            return results;
        }

        public static List<AuditactionLog> GetAuditActionsBySessionId(string sessionId, int auditLogId = 0, long? bankId = 0, DateTime? dateFrom = null, DateTime? dateTo = null, string userName = null, string roleId = null)
        {
            DynamicParameters p = new DynamicParameters();
            p.Add("@SessionId", sessionId);
            p.Add("@RequestFromUserType", roleId);
            p.Add("@auditLogId", auditLogId);
            p.Add("@BankId", bankId);
            p.Add("@DateFrom", dateFrom);
            p.Add("@DateTo", dateTo);
            p.Add("@UserName", userName);
            List<AuditactionLog> results = DataAccessDapper.SelectList<AuditactionLog>(true, Procedures.solranex_AuditsActionLogBySessionId.ToString(), p);
            return results;
        }

        public static AuditactionLog GetAuditActionsBySessionIdSelectOne(string sessionId, int auditLogId = 0, long? bankId = 0)
        {
            DynamicParameters p = new DynamicParameters();
            p.Add("@SessionId", sessionId);
            p.Add("@RequestFromUserType", null);
            p.Add("@auditLogId", auditLogId);
            p.Add("@BankId", bankId);

            AuditactionLog results = DataAccessDapper.SelectSingleObject<AuditactionLog>(true, Procedures.solranex_AuditsActionLogBySessionIdSelectOne.ToString(), p);
            return results;
        }

        /// <summary>
        /// Returns -1 without touching the database when entity is null. Otherwise it returns the
        /// procedure's scalar converted to int, and a null scalar converts to 0.
        /// </summary>
        public static int SaveAudit(Audit entity)
        {
            int result = -1;
            if (entity != null)
            {
                // A positive AuditId selects the update path. For example, AuditId 42 goes to the
                // update procedure with @AuditID, while 0 or any negative value goes to the insert
                // procedure, which sends no id.
                if (entity.AuditId > 0)
                {
                    DynamicParameters p = WrapeObjectUpdate(entity);
                    object obj = DataAccessDapper.ExecuteScalar(false, Procedures.solranex_AuditsUpdate.ToString(), p);
                    result = Convert.ToInt32(obj);
                }
                else
                {
                    DynamicParameters p = WrapeObjectInsert(entity);
                    object obj = DataAccessDapper.ExecuteScalar(false, Procedures.solranex_AuditsInsert.ToString(), p);
                    result = Convert.ToInt32(obj);
                }
            }

            return result;
        }

        /// <summary>
        /// request must not be null, because its properties are read directly. Paging, sort, user,
        /// bank and date values are forwarded without any checks here.
        /// </summary>
        public static List<SearchAuditLog> SearchAudits(AuditLogMessagess.SearchAuditLogReq request)
        {
            DynamicParameters p = new DynamicParameters();
            p.Add("@DisplayLength", request.DisplayLength);
            p.Add("@DisplayStart", request.DisplayStart);
            p.Add("@SortCol", request.SortCol);
            p.Add("@SortDir", request.SortDir);
            p.Add("@UserName", request.UserName);
            p.Add("@BankId", request.BankId);
            p.Add("@startDate", request.StartDate);
            p.Add("@endDate", request.EndDate);
            p.Add("@RequestFromUserType", request.RequestorRoleType);

            List<SearchAuditLog> results = DataAccessDapper.SelectList<SearchAuditLog>(true, Procedures.solranex_AuditsSearch.ToString(), p);
            return results;
        }

        /// <summary>
        /// Builds the update parameters from all six name fields, including the key that selects
        /// the row.
        /// </summary>
        private static DynamicParameters WrapeObjectUpdate(Audit objectModel)
        {
            DynamicParameters p = new DynamicParameters();
            p.Add(AuditID, objectModel.AuditId);
            p.Add(SessionID, objectModel.SessionId);
            p.Add(IPAddress, objectModel.IpAddress);
            p.Add(UserName, objectModel.UserName);
            p.Add(Data, objectModel.Data);
            p.Add(UserId, objectModel.UserId);
            return p;
        }

        private static DynamicParameters WrapeObjectInsert(Audit objectModel)
        {
            DynamicParameters p = new DynamicParameters();
            p.Add(SessionID, objectModel.SessionId);
            p.Add(IPAddress, objectModel.IpAddress);
            p.Add(UserName, objectModel.UserName);
            p.Add(Data, objectModel.Data);
            p.Add(UserId, objectModel.UserId);
            return p;
        }
    }
}
