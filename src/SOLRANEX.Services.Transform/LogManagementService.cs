/*
 * Serves the log-management contract: each method forwards its request to the inherited
 * ExecuteOperation with an operation class from SOLRANEX.LogManagement and returns the result
 * unchanged. The message types come from several namespaces, ExecptionLogMessages,
 * IntegrationMessages.Benefit, CommnuicationLogMessages, TahweelMessages and AuditLogMessagess,
 * spelled as they stand, so each is written out in full.
 */
using SOLRANEX.LogManagement;
using SOLRANEX.Services.Interfaces.Transform;

namespace SOLRANEX.Services.Transform
{
    public class LogManagementService : SOLRANEXTransformServiceBase, ILogManagement
    {
        public Common.Message.ExecptionLogMessages.FetchAllExceptionLogRes FetchAllExceptionLog(Common.Message.ExecptionLogMessages.FetchAllExceptionLogReq request)
        {
            return ExecuteOperation<FetchAllExceptionLog, Common.Message.ExecptionLogMessages.FetchAllExceptionLogReq, Common.Message.ExecptionLogMessages.FetchAllExceptionLogRes>(request);
        }

        /// <summary>
        /// LogBenefitError takes its messages from the Benefit integration namespace instead of one
        /// of the log namespaces.
        /// </summary>
        public Common.Message.IntegrationMessages.Benefit.BenefitErrorRes LogBenefitError(Common.Message.IntegrationMessages.Benefit.BenefitErrorReq request)
        {
            return ExecuteOperation<LogBenefitError, Common.Message.IntegrationMessages.Benefit.BenefitErrorReq, Common.Message.IntegrationMessages.Benefit.BenefitErrorRes>(request);
        }

        public Common.Message.CommnuicationLogMessages.SearchExceptionLogRes SearchExceptionLog(Common.Message.CommnuicationLogMessages.SearchExceptionLogReq request)
        {
            return ExecuteOperation<SearchExceptionLog, Common.Message.CommnuicationLogMessages.SearchExceptionLogReq, Common.Message.CommnuicationLogMessages.SearchExceptionLogRes>(request);
        }

        /// <summary>
        /// SearchExceptionLogPWMS uses the same request and response types as SearchExceptionLog
        /// above, and only the operation class differs, so the method chosen, not the request,
        /// decides which operation runs.
        /// </summary>
        public Common.Message.CommnuicationLogMessages.SearchExceptionLogRes SearchExceptionLogPWMS(Common.Message.CommnuicationLogMessages.SearchExceptionLogReq request)
        {
            return ExecuteOperation<SearchExceptionLogPWMS, Common.Message.CommnuicationLogMessages.SearchExceptionLogReq, Common.Message.CommnuicationLogMessages.SearchExceptionLogRes>(request);
        }

        /// <summary>
        /// This communication-log search takes its messages from TahweelMessages.
        /// </summary>
        public Common.Message.TahweelMessages.CommunicationLogSearchPWMSRes SearchCommunicationLogPWMS(Common.Message.TahweelMessages.CommunicationLogSearchPWMSReq request)
        {
            return ExecuteOperation<SearchCommunicationLogPWMS, Common.Message.TahweelMessages.CommunicationLogSearchPWMSReq, Common.Message.TahweelMessages.CommunicationLogSearchPWMSRes>(request);
        }

        /// <summary>
        /// SearchAuditDetailsLog runs the audit-detail search with messages from AuditLogMessagess.
        /// </summary>
        public Common.Message.AuditLogMessagess.SearchAuditDetailsLogRes SearchAuditDetailsLog(Common.Message.AuditLogMessagess.SearchAuditDetailsLogReq request)
        {
            return ExecuteOperation<SearchAuditDetailsLog, Common.Message.AuditLogMessagess.SearchAuditDetailsLogReq, Common.Message.AuditLogMessagess.SearchAuditDetailsLogRes>(request);
        }
    }
}
