/*
 * Exposes two report calls, fraud reports and searches of exported-file downloads. Each passes its
 * request to the base class's ExecuteOperation, naming the operation class to run and its request
 * and response types, and returns that response as it comes back.
 */
using SOLRANEX.ReportMangment;
using SOLRANEX.Services.Interfaces.Transform;

namespace SOLRANEX.Services.Transform
{
    public class ReportService : SOLRANEXTransformServiceBase, IReport
    {
        public Common.Message.ReportMessages.FetchFraudReportRes FetchFraudReports(Common.Message.ReportMessages.FetchFraudReportReq request)
        {
            // The operation class has the same name as this method; the first generic argument
            // names the class.
            return ExecuteOperation<FetchFraudReports, Common.Message.ReportMessages.FetchFraudReportReq, Common.Message.ReportMessages.FetchFraudReportRes>(request);
        }

        public Common.Message.ReportMessages.SearchExportedFilesDownloadRes SearchExportedFilesDownloads(Common.Message.ReportMessages.SearchExportedFilesDownloadReq request)
        {
            return ExecuteOperation<SearchExportedFilesDownloads, Common.Message.ReportMessages.SearchExportedFilesDownloadReq, Common.Message.ReportMessages.SearchExportedFilesDownloadRes>(request);
        }
    }
}
