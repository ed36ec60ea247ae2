/*
 * Searches approval pipelines, using the full search when exporting and the grid search otherwise,
 * and can export the result as CSV. When no status filter is given and the user is IT support or a
 * DBA, it also fetches the ids of all pipelines across pages. Execute runs on a background task
 * and waits only for on-screen requests. In export mode it fills the response and calls the
 * inherited export routine, for which GetExportFile writes one CSV line per pipeline with ten
 * columns.
 */
using SOLRANEX.ApprovalPipelineManagement.BL;
using Common.Constants;
using Common.DbPropertyLayer;
using SOLRANEX.DBHelper;
using SOLRANEX.UserManagement.BL;
using Framework.Definitions;
using Common.Message.ApprovalPipelineMessages;
using System.Collections.Generic;
using System.Net.Mail;
using System.Text;
using SOLRANEX.UserManagement.DB;
using System.Linq;
using Framework.Core;
using System.Threading.Tasks;
using SOLRANEX.Utilities;
using OperationManagementType = Common.Constants.PipelineOperations;

namespace SOLRANEX.ApprovalPipelineManagement
{
    public class SearchApprovalPipeline : SearchApprovalPipeline<SearchApprovalPipelineReq, SearchApprovalPipelineRes>
    {
    }
    public class SearchApprovalPipeline<T, R> : TransformOperationBase<T, R>
        where T : SearchApprovalPipelineReq, new()
        where R : SearchApprovalPipelineRes, new()
    {
        public override string ReportFileName => "ApprovalPipelineReport";

        protected override void Execute(T requestParameter, R responseParameter)
        {
            Task task = Task.Run(() =>
            {
                var totalCount = 0;
                // Export uses the full search and on-screen requests use the grid search; both
                // fill the same response list.
                if (requestParameter.IsForExport)
                    responseParameter.ApprovalPipelines = ApprovalPipelineDBHelper.SearchApprovalPipelines(requestParameter);
                else
                    responseParameter.ApprovalPipelines = ApprovalPipelineDBHelper.SearchApprovalPipelinesGrid(requestParameter);
                if (responseParameter.ApprovalPipelines != null && responseParameter.ApprovalPipelines.Any())
                {
                    // The overall total is taken from the first row and stays 0 when nothing
                    // matches.
                    totalCount = responseParameter.ApprovalPipelines.First().TotalCount;
                }

                if (!requestParameter.StatusId.HasValue || requestParameter.StatusId.Value == 0 )
                {
                    // UserType is held as a string, so it is compared with the enum names. A null
                    // profile, or any other user type, skips the id lookup.
                    if (profile != null && (profile.UserType == SystemUserType.ItSupport.ToString() || profile.UserType == SystemUserType.DBA.ToString()))
                    {
                        // Turns the request into an unpaged, status-0 query only after the paged
                        // search has run; the caller's request keeps these values.
                        requestParameter.DisplayStart = 0;
                        requestParameter.DisplayLength = int.MaxValue;
                        requestParameter.StatusId = 0;
                        responseParameter.ApprovalPipelinesWaitingIds = ApprovalPipelineDBHelper.SearchApprovalPipelinesIds(requestParameter);

                    }
                }

                responseParameter.TotalCount = totalCount;
                if (requestParameter.IsForExport)
                {
                    // Runs after TotalCount is set so the export sees the finished response.
                    CallGetAndSaveExportFile(requestParameter, responseParameter);
                }

            });
            // Export requests are not awaited, so Success can be set before the file is saved.
            if (!requestParameter.IsForExport)
                task.Wait();

            responseParameter.Success = SuccessEnum.Success;

        }        


        public override StringBuilder GetExportFile(T requestParameter, R responseParameter)
        {
            Dictionary<int, string> _resultStatuses = new Dictionary<int, string>();

            // Each pipeline maps to ten cells. Unknown Status or OperationType values give empty
            // cells, Reject_Reason appears only for rejected pipelines, and blank destination
            // names or errors become empty.
            var records = responseParameter.ApprovalPipelines.Select(b => new
            {
                ApproverID = b.Id,
                Maker = b.MakerName.UnicodeSpecialCharacters(),
                Checker = b.CheckerName!=null? b.CheckerName.UnicodeSpecialCharacters() : string.Empty,
                Creation_Date = !string.IsNullOrEmpty(b.CreationDate.ToString()) ? "\"" + b.CreationDate.ToString("dddd, MMMM d,yyyy h:mm:ss tt") + "\"" : string.Empty,
                CheckingDate = b.CheckingDate.HasValue ? "\"" + b.CheckingDate.Value.ToString("dddd, MMMM d,yyyy h:mm:ss tt") + "\"" : string.Empty,
                Status = b.Status == (int)ApprovalPipelineStatus.Approved ? "Approved" : b.Status == (int)ApprovalPipelineStatus.Rejected ? "Rejected" : b.Status== (int)ApprovalPipelineStatus.Waiting ? "Waiting" : string.Empty,
                Operation_Type = b.OperationType == (int)OperationManagementType.Merchant ? "Merchant Management" : b.OperationType == (int)OperationManagementType.User ? "User Management" : string.Empty,
                Destination_Name = !string.IsNullOrWhiteSpace(b.DestinationName) ? b.DestinationName.UnicodeSpecialCharacters() : string.Empty,
                Reject_Reason = b.Status == (int)ApprovalPipelineStatus.Rejected && !string.IsNullOrWhiteSpace(b.RejectReason) ? b.RejectReason.UnicodeSpecialCharacters() : string.Empty,
                MessageError = !string.IsNullOrWhiteSpace(b.MessageError) ? b.MessageError.UnicodeSpecialCharacters() : string.Empty
            });
            StringBuilder resultResponse = new StringBuilder();

            // Header order must match the ten placeholders used for each row below.
            resultResponse.AppendLine("Pipline ID,Maker,Checker User,Creation_Date,CheckingDate,Status,Operation_Type,Destination_Name,Reject_Reason,Errors");
            if (records.Any())
            {
                if (records.ToList().Count > 0)
                {
                    var cnt = 0;
                    foreach (var line in records)
                    {
                        cnt++;
                        resultResponse.AppendLine(string.Format("{0},{1},{2},{3},{4},{5},{6},{7},{8},{9}",
                            line.ApproverID,
                            line.Maker,
                            line.Checker,
                            line.Creation_Date,
                            line.CheckingDate,
                            line.Status,
                            line.Operation_Type,
                            line.Destination_Name,
                            line.Reject_Reason,
                            line.MessageError));
                    }
                }
            }
            return resultResponse;
        }


    }
}
