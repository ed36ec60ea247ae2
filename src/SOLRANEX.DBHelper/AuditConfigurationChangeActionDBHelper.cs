/*
 * Reads and writes configuration change audit entries through stored procedures called via
 * DataAccessDapper. SearchConfigHistory sends paging, sorting and a configuration profile id to
 * the search procedure and returns the typed list it yields. SaveAuditConfigurationChangeAction
 * uses the same Id-based split as the action log helper: an Id above zero selects the update
 * procedure and its parameter set, and anything else selects insert. The scalar result is returned
 * as a long. Both save paths take their parameter names from the static fields at the end.
 */
namespace SOLRANEX.DBHelper
{
    #region "Native"

    using Common.Constants;
    using Common.DbPropertyLayer;
    using Common.Message.TerminalMessages;
    using Dapper;
    using SOLRANEX.Data;
    using System.Collections.Generic;
    using UtilitiesSOLRANEX;

    #endregion "Native"

    public class AuditConfigurationChangeActionDBHelper
    {
        /// <summary>
        /// ConfigurationProfileId is the only filter here. The names are written as literals, so
        /// renaming a field below does not affect this call.
        /// </summary>
        public static List<SearchConfigHistory> SearchConfigHistory(SearchConfigHistoryReq request)
        {
            var parameters = new DynamicParameters();
            parameters.Add("@DisplayLength", request.DisplayLength);
            parameters.Add("@DisplayStart", request.DisplayStart);
            parameters.Add("@SortCol", request.SortCol);
            parameters.Add("@SortDir", request.SortDir);
            parameters.Add("@ConfigurationProfileId", request.ConfigurationProfileId);

            List<SearchConfigHistory> sp = DataAccessDapper.SelectList<SearchConfigHistory>(true, Procedures.solranex_AuditConfigurationChangeActionSearch.ToString(), parameters);

            return sp;
        }
        public static long SaveAuditConfigurationChangeAction(AuditConfigurationChangeAction entity)
        {
            long retValue = -1;

            if (entity != null)
            {
                if (entity.Id > 0)
                {
                    DynamicParameters parameters = WrapeObjectUpdate(entity);
                    object result = DataAccessDapper.ExecuteScalar(false, Procedures.solranex_AuditActionLog_AuditConfigurationChangeActionUpdate.ToString(), parameters);
                    retValue = System.Convert.ToInt64(result);
                }
                else
                {
                    DynamicParameters parameters = WrapeObjectInsert(entity);
                    object result = DataAccessDapper.ExecuteScalar(false, Procedures.solranex_AuditActionLog_AuditConfigurationChangeActionInsert.ToString(), parameters);
                    retValue = System.Convert.ToInt64(result);
                }
            }

            return retValue;


        }
        private static DynamicParameters WrapeObjectUpdate(AuditConfigurationChangeAction objectModel)
        {
            DynamicParameters parameters = new DynamicParameters();
            parameters.Add(Id, objectModel.Id);
            parameters.Add(AuditID, objectModel.AuditId);
            parameters.Add(ActionDate, objectModel.ActionDate);
            parameters.Add(ActionName, objectModel.ActionName);
            parameters.Add(ActionValue, objectModel.ActionValue);
            parameters.Add(OldValue, objectModel.OldValue);
            parameters.Add(NewValue, objectModel.NewValue);
            parameters.Add(ConfigurationProfileId, objectModel.ConfigurationProfileId);
            parameters.Add(ParameterId, objectModel.ParameterId);

            return parameters;
        }

        private static DynamicParameters WrapeObjectInsert(AuditConfigurationChangeAction objectModel)
        {
            DynamicParameters parameters = new DynamicParameters();
            parameters.Add(AuditID, objectModel.AuditId);
            parameters.Add(ActionDate, objectModel.ActionDate);
            parameters.Add(ActionName, objectModel.ActionName);
            parameters.Add(ActionValue, objectModel.ActionValue);
            parameters.Add(OldValue, objectModel.OldValue);
            parameters.Add(NewValue, objectModel.NewValue);
            parameters.Add(ConfigurationProfileId, objectModel.ConfigurationProfileId);
            parameters.Add(ParameterId, objectModel.ParameterId);

            return parameters;
        }

        #region "Variables"

        /// <summary>
        /// Both wrappers read these same fields, so a wrong name here breaks the insert and update
        /// calls together.
        /// </summary>
        private static string Id = "@Id";
        private static string AuditID = "@AuditID";
        private static string ActionDate = "@ActionDate";
        private static string ActionName = "@ActionName";
        private static string ActionValue = "@ActionValue";
        private static string OldValue = "@OldValue";
        private static string NewValue = "@NewValue";
        private static string ConfigurationProfileId = "@ConfigurationProfileId";
        private static string ParameterId = "@ParameterId";
        
        #endregion "Variables"

    }
}
