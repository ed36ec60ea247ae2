/*
 * Runs an audit-detail search on a background task, stores the rows and a total count taken from
 * the first row, and then calls CallGetAndSaveExportFile, which relies on GetExportFile to build
 * CSV text. GetExportFile turns each audit row into one CSV line. When a row carries a serialized
 * list of field changes, the first change goes on that line and each further change gets its own
 * line with every other column blank. Execute waits for the task only on non-export requests, and
 * otherwise returns while it runs.
 */
using Common.Constants;
using Common.DbPropertyLayer;
using Common.Message.ApprovalPipelineMessages;
using Framework.Core;
using Newtonsoft.Json;
using SOLRANEX.DBHelper;
using SOLRANEX.Utilities;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;

namespace SOLRANEX.LogManagement
{
    public class SearchAuditDetailsLog : SearchAuditDetailsLog<Common.Message.AuditLogMessagess.SearchAuditDetailsLogReq, Common.Message.AuditLogMessagess.SearchAuditDetailsLogRes> { }
    public class SearchAuditDetailsLog<T, R> : TransformOperationBase<T, R>
       where T : Common.Message.AuditLogMessagess.SearchAuditDetailsLogReq, new()
       where R : Common.Message.AuditLogMessagess.SearchAuditDetailsLogRes, new()
    {
        public override string ReportFileName => "DetailedAuditLogReport";


        protected override void Execute(T requestParameter, R responseParameter)
        {
            // The search, the count and the export call all run inside this task, so an export
            // request does not block the caller; responseParameter is written from the task's
            // thread.
            Task fillCommunicationLogsTask = Task.Run(() =>
            {
                int totalCount = 0;
                responseParameter.AuditDetailsLog = AuditActionLogDBHelper.SearchAuditDetailsLog(requestParameter);
                if (responseParameter.AuditDetailsLog != null && responseParameter.AuditDetailsLog.Any())
                {
                    // The total is read from the first row only; a null or empty result leaves it
                    // at 0.
                    totalCount = responseParameter.AuditDetailsLog.First().TotalCount;
                }

                responseParameter.TotalCount = totalCount;

                // This runs for export and non-export requests alike, unlike SearchExceptionLog,
                // which calls it only when IsForExport is set.
                CallGetAndSaveExportFile(requestParameter, responseParameter);
            });

            // Only non-export requests block until the task finishes, so only their response is
            // sure to hold the rows. An export request returns with Success set while the search
            // and file build may still be running.
            if (!requestParameter.IsForExport)
            {
                fillCommunicationLogsTask.Wait();
            }

            responseParameter.Success = Framework.Definitions.SuccessEnum.True;
        }


        /// <summary>
        /// Builds the CSV from responseParameter.AuditDetailsLog; with no rows the result is just
        /// the header line.
        /// </summary>
        public override StringBuilder GetExportFile(T requestParameter, R responseParameter)
        {
            List<AuditDetailsLogReportViewModel> AuditDetailsLogReportViewModelList = new List<AuditDetailsLogReportViewModel>();
            AuditDetailsLogReportViewModel AuditDetailsLogReportViewModel = null;

            if (responseParameter.AuditDetailsLog != null && responseParameter.AuditDetailsLog.Any())
            {
                foreach (var item in responseParameter.AuditDetailsLog)
                {
                    // Checker and DestinationName become empty strings when null or whitespace.
                    // OperationType and ActionType are cast to the PipelineOperations and
                    // PipelineActions enums and written by name, so a number with no defined
                    // member prints as the number.
                    AuditDetailsLogReportViewModel = new AuditDetailsLogReportViewModel()
                    {
                        AuditLogId = item.AuditLogId.ToString(),
                        ActionDate = item.ActionDate.ToString(),
                        Maker = item.UserName,
                        Checker = (!string.IsNullOrWhiteSpace(item.CheckerName) ? item.CheckerName : string.Empty),
                        IPAddress = item.IPAddress,
                        OperationType = ((PipelineOperations)item.OperationType).ToString(),
                        ActionType = ((PipelineActions)item.ActionType).ToString(),
                        ActionDetails = item.ActionValue,
                        DestinationName = (!string.IsNullOrWhiteSpace(item.DestinationName) ? item.DestinationName : string.Empty),
                    };

                    // A row with no serialized change list still produces one line, with empty
                    // Details.
                    if (string.IsNullOrWhiteSpace(item.OldDataUpdateSerialized))
                    {
                        AuditDetailsLogReportViewModel.Details = string.Empty;
                        AuditDetailsLogReportViewModelList.Add(AuditDetailsLogReportViewModel);
                    }
                    else
                    {
                        // OldDataUpdateSerialized is parsed as a JSON array of DataAudit entries;
                        // a parse error is not caught here and leaves GetExportFile.
                        var dataAudit = JsonConvert.DeserializeObject<List<DataAudit>>(item.OldDataUpdateSerialized);
                        if (dataAudit != null && dataAudit.Any())
                        {
                            var dataAuditFirst = dataAudit.First();

                            // For Add, AddReaplced and CloneApplied, MessageForAdd is filled with
                            // the field name and new value. Every other action uses DefaultMessage
                            // with the name, old value and new value, and HTML tags are stripped
                            // from the values first.
                            AuditDetailsLogReportViewModel.Details = ((item.ActionType.Value == (short)PipelineActions.Add || item.ActionType.Value == (short)PipelineActions.AddReaplced || item.ActionType.Value == (short)PipelineActions.CloneApplied) ?

                            string.Format(AuditDetailsConstants.MessageForAdd,
                              dataAuditFirst.FieldName,
                              GlobalExtensions.RemoveHtmlTags(dataAuditFirst.FieldNewValue))
                            :
                            string.Format(AuditDetailsConstants.DefaultMessage,
                              dataAuditFirst.FieldName,
                              GlobalExtensions.RemoveHtmlTags(dataAuditFirst.FieldOldValue),
                              GlobalExtensions.RemoveHtmlTags(dataAuditFirst.FieldNewValue)));

                            AuditDetailsLogReportViewModelList.Add(AuditDetailsLogReportViewModel);

                            //complete the values for other rows (if exist)
                            if (dataAudit.Count > 1)
                            {
                                // Example: three DataAudit entries give three CSV lines; the first
                                // has the full audit columns and the next two have only Details
                                // filled, as continuations of the line above.
                                foreach (var dataAuditItem in dataAudit.Skip(1))
                                {
                                    AuditDetailsLogReportViewModel = new AuditDetailsLogReportViewModel()
                                    {
                                        AuditLogId = string.Empty,
                                        ActionDate = string.Empty,
                                        Maker = string.Empty,
                                        Checker = string.Empty,
                                        IPAddress = string.Empty,
                                        OperationType = string.Empty,
                                        ActionType = string.Empty,
                                        ActionDetails = string.Empty,
                                        DestinationName = string.Empty,
                                    };

                                    // Same add-versus-other choice as for the first entry, still
                                    // decided by the parent row's ActionType.
                                    AuditDetailsLogReportViewModel.Details = ((item.ActionType.Value == (short)PipelineActions.Add || item.ActionType.Value == (short)PipelineActions.AddReaplced || item.ActionType.Value == (short)PipelineActions.CloneApplied) ?

                                                                      string.Format(AuditDetailsConstants.MessageForAdd,
                                                                        dataAuditItem.FieldName,
                                                                        GlobalExtensions.RemoveHtmlTags(dataAuditItem.FieldNewValue))
                                                                      :
                                                                      string.Format(AuditDetailsConstants.DefaultMessage,
                                                                        dataAuditItem.FieldName,
                                                                        GlobalExtensions.RemoveHtmlTags(dataAuditItem.FieldOldValue),
                                                                        GlobalExtensions.RemoveHtmlTags(dataAuditItem.FieldNewValue)));

                                    AuditDetailsLogReportViewModelList.Add(AuditDetailsLogReportViewModel);
                                }
                            }
                        }
                        else
                        {
                            // JSON that parses to null or an empty array still yields the row,
                            // with empty Details.
                            AuditDetailsLogReportViewModel.Details = string.Empty;
                            AuditDetailsLogReportViewModelList.Add(AuditDetailsLogReportViewModel);
                        }
                    }
                }

            }

            #region Create Export File
            StringBuilder recordsPrintText = new StringBuilder();
            // The column order here must match the ten placeholders in the line format below.
            recordsPrintText.AppendLine("AuditLogId,ActionDate,Maker,Checker,IPAddress,OperationType,ActionType,ActionDetails,DestinationName,Details");

            if (AuditDetailsLogReportViewModelList.Any())
            {

                if (AuditDetailsLogReportViewModelList.ToList().Count > 0)
                {
                    int lineNumber = 0;
                    foreach (var item in AuditDetailsLogReportViewModelList)
                    {
                        lineNumber++;
                        // ActionDetails and Details go through UnicodeSpecialCharacters before
                        // being joined with commas; the other columns are written unchanged.
                        recordsPrintText.AppendLine(string.Format("{0},{1},{2},{3},{4},{5},{6},{7},{8},{9}",
                            item.AuditLogId,
                            item.ActionDate,
                            item.Maker,
                            item.Checker,
                            item.IPAddress,
                            item.OperationType,
                            item.ActionType,
                            item.ActionDetails.UnicodeSpecialCharacters(),
                            item.DestinationName,
                            item.Details.UnicodeSpecialCharacters()));
                    }
                }
            }
            #endregion

            return recordsPrintText;

        }



    }
}
