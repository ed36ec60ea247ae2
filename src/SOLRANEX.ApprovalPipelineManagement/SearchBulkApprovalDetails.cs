/*
 * Returns the detail rows of one bulk approval batch together with its master record, and can
 * write them out as a CSV export. Execute runs the search on a background task. For a normal
 * search it waits for that task. For an export it returns at once with Success set, while the task
 * goes on to fill the response and call CallGetAndSaveExportFile.
 */
using System;
using System.Collections.Generic;

using System.Text;

using Common.Message.ApprovalPipelineMessages;
using Framework.Core;
using Framework.Definitions;

using SOLRANEX.DBHelper;
using SOLRANEX.Utilities;
using SOLRANEX.MerchantManagement;
using Common.DbPropertyLayer;
using System.Linq;
using Framework.Manager;
using System.Threading.Tasks;
using Common.Constants;

namespace SOLRANEX.ApprovalPipelineManagement
{
    public class SearchBulkApprovalDetails : SearchBulkApprovalDetails<SearchBulkApprovalDetailsReq, SearchBulkApprovalDetailsRes> { }

    public class SearchBulkApprovalDetails<T, R> : TransformOperationBase<T, R>
        where T : SearchBulkApprovalDetailsReq, new()
        where R : SearchBulkApprovalDetailsRes, new()
    {

        public override string ReportFileName
        {
            get
            {
                return "BulkApprovalStatusDetailsReport";
            }
        }

        protected override void Execute(T requestParameter, R responseParameter)
        {
            Task searchTask = Task.Run(()=> {
                Int32 totalCount = 0;

                responseParameter.BulkApprovalDetails = BulkApprovalDetailsDBHelper.SearchBulkApprovalDetails(requestParameter);

                responseParameter.BulkApprovalMaster = BulkApprovalMasterDBHelper.GetBulkApprovalMaster(requestParameter.BulkApprovalMasterId);

                // The overall count is read from the first row's TotalCount; an empty result
                // leaves it at 0.
                if (responseParameter.BulkApprovalDetails.Count > 0)
                {
                    totalCount = responseParameter.BulkApprovalDetails.First().TotalCount;
                }

                responseParameter.TotalCount = totalCount;

                if (requestParameter.IsForExport)
                {
                    CallGetAndSaveExportFile(requestParameter, responseParameter);
                }
            });
            
            
            // Export requests skip the wait. Their caller gets Success before the search and
            // export finish, and any exception in the task is not observed here.
            if (!requestParameter.IsForExport)
            {
                searchTask.Wait();
            }
            // Success is set regardless of how the background search turns out for exports.
            responseParameter.Success = SuccessEnum.Yes;
        }

        public override StringBuilder GetExportFile(T requestParameter, R responseParameter)
        {
            Dictionary<int, string> ApprovalStatus = new Dictionary<int, string>();

            // The creation date is wrapped in double quotes because the format puts a comma after
            // the weekday, which would otherwise split the CSV column. Saved, Saving and Error get
            // fixed text. Any other status uses the enum name, or the plain number if the value
            // has no name.
            var data = responseParameter.BulkApprovalDetails.Select(b => new
            {
                ApproverID = b.ApprovalId,
                Creation_Date = (b.CreateDate.HasValue ? "\"" + b.CreateDate.Value.ToString("dddd, MMMM d,yyyy h:mm:ss tt") + "\"" : string.Empty),
                Status = (b.RecordStatus == (int)BulkApprovalDetailsStatus.Saved ? "Saved"
                    : (b.RecordStatus == (int)BulkApprovalDetailsStatus.Saving ? "Saving"
                    : (b.RecordStatus == (int)BulkApprovalDetailsStatus.Error ? "Error"
                    : ((BulkApprovalDetailsStatus)(b.RecordStatus)).ToString()))),
                Message = (!string.IsNullOrWhiteSpace(b.InsertionMessage) ? b.InsertionMessage : string.Empty).UnicodeSpecialCharacters()

            });

            StringBuilder sb = new StringBuilder();

            // The header labels the ApprovalId column as Pipline ID, and each row below follows
            // the same four-column order.
            sb.AppendLine("Pipline ID,Creation Date,Status,Message");

            if (data.Any())
            {
                if (data.ToList().Count() > 0)
                {
                    var exportedCounter = 0;
                    foreach (var d in data)
                    {
                        exportedCounter++;
                        sb.AppendLine(string.Format("{0},{1},{2},{3}", d.ApproverID, d.Creation_Date, d.Status, d.Message));
                    }
                }
            }
            return sb;
        }
    }
}
