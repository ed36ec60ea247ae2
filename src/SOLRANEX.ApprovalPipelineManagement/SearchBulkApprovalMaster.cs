/*
 * Searches bulk approval master records and can export them as CSV. As in the details search, the
 * query runs on a background task that is awaited only for non-export requests. Export requests
 * return with Success at once, while the task fills the response and calls
 * CallGetAndSaveExportFile.
 */
using System;
using System.Collections.Generic;


using System.Text;

using Common.Message.ApprovalPipelineMessages;
using Framework.Core;
using Framework.Definitions;

using SOLRANEX.DBHelper;
using Framework.Manager;

using SOLRANEX.MerchantManagement;
using Common.DbPropertyLayer;

using Common.Constants;
using Common.Exceptions;
using System.Linq;
using System.Threading.Tasks;

namespace SOLRANEX.ApprovalPipelineManagement
{
    public class SearchBulkApprovalMaster : SearchBulkApprovalMaster<SearchBulkApprovalMasterReq, SearchBulkApprovalMasterRes> { }

    public class SearchBulkApprovalMaster<T, R> : TransformOperationBase<T, R>
        where T : SearchBulkApprovalMasterReq, new()
        where R : SearchBulkApprovalMasterRes, new()
    {
        public override string ReportFileName
        {
            get
            {
                return "BulkApprovalStatusReport";
            }
        }

        protected override void Execute(T requestParameter, R responseParameter)
        {
            Task searchTask = Task.Run(()=> 
            {
                Int32 totalCount = 0;

                responseParameter.BulkApprovalMasters = BulkApprovalMasterDBHelper.SearchBulkApprovalMaster(requestParameter);

                if (responseParameter.BulkApprovalMasters.Count > 0)
                {
                    // The overall count is read from the first row's TotalCount; it stays 0 when
                    // nothing matched.
                    totalCount = responseParameter.BulkApprovalMasters.First().TotalCount;
                }

                responseParameter.TotalCount = totalCount;

                if (requestParameter.IsForExport)
                {
                    CallGetAndSaveExportFile(requestParameter, responseParameter);
                }
            });

            // Only non-export requests wait, so an export caller receives Success while the search
            // may still be running or may later fail unobserved.
            if (!requestParameter.IsForExport)
            {
                searchTask.Wait();
            }
            
            responseParameter.Success = SuccessEnum.Yes;
        }

        public override StringBuilder GetExportFile(T requestParameter, R responseParameter)
        {
            Dictionary<int, string> ApprovalStatus = new Dictionary<int, string>();

            // Approved, Reject and Waiting action types appear as Approved, Rejected and Waiting,
            // and any other value becomes an empty column. Status is the BulkApprovalMasterStatus
            // name, or the number if the value has no name. The date is quoted because its format
            // contains a comma.
            var data = responseParameter.BulkApprovalMasters.Select(b => new
            {
                ApproverID = b.Id,
                Creation_Date = (b.CreateDate.HasValue ? "\"" + b.CreateDate.Value.ToString("dddd, MMMM d,yyyy h:mm:ss tt") + "\"" : string.Empty),
                Action = (b.ActionTypeId == (int)BulkApprovalTypeAction.Approved ? "Approved"
                    : (b.ActionTypeId == (int)BulkApprovalTypeAction.Reject ? "Rejected" :
                    (b.ActionTypeId == (int)BulkApprovalTypeAction.Waiting ? "Waiting" : string.Empty))),
                ApprovalsCount = b.ApprovalsCount,
                Status = ((BulkApprovalMasterStatus)b.Status).ToString()
            });

            StringBuilder sb = new StringBuilder();

            // Five columns in the same order as the Format call below; Pipline ID holds the master
            // Id.
            sb.AppendLine("Pipline ID,Creation Date,Action,Count,Status");

            if (data.Any())
            {
                if (data.ToList().Count() > 0)
                {
                    var exportedCounter = 0;
                    foreach (var d in data)
                    {
                        exportedCounter++;
                        sb.AppendLine(string.Format("{0},{1},{2},{3},{4}", d.ApproverID, d.Creation_Date, d.Action, d.ApprovalsCount, d.Status));
                    }
                }
            }
            return sb;
        }
    }
}
