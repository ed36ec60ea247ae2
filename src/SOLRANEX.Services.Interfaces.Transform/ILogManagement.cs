/*
 * Declares the log WCF contract over fully qualified types from several message namespaces. It
 * covers exception logs, Benefit errors, communication logs and audit details.
 */
using System.ServiceModel;

namespace SOLRANEX.Services.Interfaces.Transform
{
    [ServiceContract]
    public interface ILogManagement
    {
        [OperationContract]
        Common.Message.ExecptionLogMessages.FetchAllExceptionLogRes FetchAllExceptionLog(Common.Message.ExecptionLogMessages.FetchAllExceptionLogReq request);

        [OperationContract]
        Common.Message.IntegrationMessages.Benefit.BenefitErrorRes LogBenefitError(Common.Message.IntegrationMessages.Benefit.BenefitErrorReq request);

        [OperationContract]
        Common.Message.CommnuicationLogMessages.SearchExceptionLogRes SearchExceptionLog(Common.Message.CommnuicationLogMessages.SearchExceptionLogReq request);

        /// <summary>
        /// Takes and returns the same types as SearchExceptionLog, so the only difference for a
        /// client is which operation it calls.
        /// </summary>
        [OperationContract]
        Common.Message.CommnuicationLogMessages.SearchExceptionLogRes SearchExceptionLogPWMS(Common.Message.CommnuicationLogMessages.SearchExceptionLogReq request);

        /// <summary>
        /// The PWMS communication-log search uses TahweelMessages types, not
        /// CommnuicationLogMessages types.
        /// </summary>
        [OperationContract]
        Common.Message.TahweelMessages.CommunicationLogSearchPWMSRes SearchCommunicationLogPWMS(Common.Message.TahweelMessages.CommunicationLogSearchPWMSReq request);

        [OperationContract]
        Common.Message.AuditLogMessagess.SearchAuditDetailsLogRes SearchAuditDetailsLog(Common.Message.AuditLogMessagess.SearchAuditDetailsLogReq request);
    }
}
