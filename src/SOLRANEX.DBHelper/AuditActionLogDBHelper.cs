/*
 * Saves audit action log records and searches audit detail rows through stored procedures called
 * via DataAccessDapper. SaveAuditActionLog picks the update or the insert procedure from the
 * entity's Id, builds the matching DynamicParameters with one of two private wrapper methods, and
 * returns the procedure's scalar as a long. SearchAuditDetailsLog copies a request object onto the
 * search procedure's parameters and returns the typed list. Both wrappers take their parameter
 * names from the static string fields at the end of the class.
 */
namespace SOLRANEX.DBHelper
{
    #region "Native"

    using Common.Constants;
    using Common.Utilities;
    using Dapper;
    using SOLRANEX.Data;
    using System.Collections.Generic;
    using UtilitiesSOLRANEX;

    #endregion "Native"

    #region "Custom"

    using Common.DbPropertyLayer;
    using Common.Message.AuditLogMessagess;

    #endregion "Custom"

    public class AuditActionLogDBHelper
    {
        /// <summary>
        /// A null entity returns -1 without touching the database. Otherwise the procedure's scalar
        /// goes through Convert.ToInt64, so a null scalar becomes 0 and a DBNull or non-numeric
        /// value throws.
        /// </summary>
        public static long SaveAuditActionLog(AuditactionLog entity)
        {
            long retValue = -1;

            if (entity != null)
            {
                // Any Id above zero counts as an existing row. Id = 5 goes to the update procedure
                // with @Id = 5, while Id = 0 or a negative Id goes to insert, where no Id is sent.
                if (entity.Id > 0)
                {
                    DynamicParameters parameters = WrapeObjectUpdate(entity);
                    object result = DataAccessDapper.ExecuteScalar(false, Procedures.solranex_AuditActionLogUpdate.ToString(), parameters);
                    retValue = System.Convert.ToInt64(result);
                }
                else
                {
                    DynamicParameters parameters = WrapeObjectInsert(entity);
                    object result = DataAccessDapper.ExecuteScalar(false, Procedures.solranex_AuditActionLogInsert.ToString(), parameters);
                    retValue = System.Convert.ToInt64(result);
                }
            }

            return retValue;
        }

        private static DynamicParameters WrapeObjectUpdate(AuditactionLog objectModel)
        {
            DynamicParameters parameters = new DynamicParameters();
            parameters.Add(Id, objectModel.Id);
            parameters.Add(AuditID, objectModel.AuditId);
            parameters.Add(ActionDate, objectModel.ActionDate);
            parameters.Add(ActionName, objectModel.ActionName);
            parameters.Add(ActionValue, objectModel.ActionValue);
            parameters.Add(PipelineId, objectModel.PipelineId);
            parameters.Add(ActionType, objectModel.ActionType);
            parameters.Add(OperationType, objectModel.OperationType);
            parameters.Add(OldDataUpdateSerialized, objectModel.OldDataUpdateSerialized);
            parameters.Add(Destination, objectModel.Destination);
            parameters.Add(BankId, objectModel.BankId);

            return parameters;
        }

        private static DynamicParameters WrapeObjectInsert(AuditactionLog objectModel)
        {
            DynamicParameters parameters = new DynamicParameters();
            parameters.Add(AuditID, objectModel.AuditId);
            parameters.Add(ActionDate, objectModel.ActionDate);
            parameters.Add(ActionName, objectModel.ActionName);
            parameters.Add(ActionValue, objectModel.ActionValue);
            parameters.Add(PipelineId, objectModel.PipelineId);
            parameters.Add(ActionType, objectModel.ActionType);
            parameters.Add(OperationType, objectModel.OperationType);
            parameters.Add(OldDataUpdateSerialized, objectModel.OldDataUpdateSerialized);
            parameters.Add(Destination, objectModel.Destination);
            parameters.Add(BankId, objectModel.BankId);

            return parameters;
        }

        /// <summary>
        /// Every request property is passed through unchanged, so paging, sorting and date
        /// filtering happen inside the procedure. A null request throws NullReferenceException at
        /// the first property read. The names here are literals and do not use the fields below.
        /// </summary>
        public static List<SearchAuditDetailsLog> SearchAuditDetailsLog(SearchAuditDetailsLogReq request)
        {
            var parameters = new DynamicParameters();
            parameters.Add("@DisplayLength", request.DisplayLength);
            parameters.Add("@DisplayStart", request.DisplayStart);
            parameters.Add("@SortCol", request.SortCol);
            parameters.Add("@SortDir", request.SortDir);
            parameters.Add("@UserName", request.UserName);
            parameters.Add("@BankId", request.BankId);
            parameters.Add("@startDate", request.StartDate);
            parameters.Add("@endDate", request.EndDate);
            parameters.Add("@RequestFromUserType", request.RequestFromUserType);
            parameters.Add("@ApprovalMakerId", request.ApprovalMakerId);
            parameters.Add("@ApprovalCheckerId", request.ApprovalCheckerId);
            parameters.Add("@ActionTypeList", request.ActionTypeList);
            parameters.Add("@OperationTypeList", request.OperationTypeList);
            parameters.Add("@ApprovalMagicField", request.ApprovalMagicField);
            parameters.Add("@ApprovalCreationDate", request.ApprovalCreationDate);
            parameters.Add("@ApprovalCheckingDate", request.ApprovalCheckingDate);
            parameters.Add("@ApprovalId", request.ApprovalId);
            parameters.Add("@ApprovalParentId", request.ApprovalParentId);
            parameters.Add("@ApprovalStatus", request.ApprovalStatus);
            parameters.Add("@IPAddress", request.IPAddress);
            parameters.Add("@Destination", request.Destination);
            parameters.Add("@AuditLogId", request.AuditLogId);
            // @AuditLogId and @AuditId are separate filters; @AuditId takes its value from
            // SessionAuditId.
            parameters.Add("@AuditId", request.SessionAuditId);

            // The list is returned exactly as SelectList produces it, with no filtering or null
            // check here.
            var sp = DataAccessDapper.SelectList<SearchAuditDetailsLog>(true, Procedures.solranex_AuditsDetailsSearch.ToString(), parameters);

            return sp;
        }

        #region "Variables"

        /// <summary>
        /// These names are shared by both wrapper methods. They are static but not readonly, so
        /// reassigning one changes the name sent to both the insert and the update procedure.
        /// </summary>
        private static string Id = "@Id";
        private static string AuditID = "@AuditID";
        private static string ActionDate = "@ActionDate";
        private static string ActionName = "@ActionName";
        private static string ActionValue = "@ActionValue";
        private static string PipelineId = "@PipelineId";
        private static string ActionType = "@ActionType";
        private static string OperationType = "@OperationType";
        private static string OldDataUpdateSerialized = "@OldDataUpdateSerialized";
        private static string Destination = "@Destination";
        private static string BankId = "@BankId";

        #endregion "Variables"
    }
}
