/*
 * Declares the report WCF contract with two operations, fraud reports and exported-file download
 * search, each using fully qualified ReportMessages types.
 */
using System.ServiceModel;

namespace SOLRANEX.Services.Interfaces.Transform
{
    [ServiceContract]
    public interface IReport
    {
        [OperationContract]
        Common.Message.ReportMessages.FetchFraudReportRes FetchFraudReports(Common.Message.ReportMessages.FetchFraudReportReq request);

        [OperationContract]
        Common.Message.ReportMessages.SearchExportedFilesDownloadRes SearchExportedFilesDownloads(Common.Message.ReportMessages.SearchExportedFilesDownloadReq request);
    }
}
