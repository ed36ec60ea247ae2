/*
 * Searches approval batches one page at a time and, when no status filter is given, also fetches
 * the ids of batches across all pages. It can export the page as CSV. The reported decimal places
 * are 2 unless the user profile carries a merchant reference; in that case they come from that
 * merchant's settlement currency. Execute runs on a background task and waits only for on-screen
 * requests. In export mode it fills the response and then calls the inherited export routine, for
 * which GetExportFile builds the ten-column CSV text.
 */
using SOLRANEX.ApprovalPipelineManagement.BL;
using SOLRANEX.DBHelper;
using SOLRANEX.UserManagement.BL;
using Framework.Definitions;
using Common.Message.ApprovalPipelineMessages;
using System;
using System.Collections.Generic;
using System.Net.Mail;
using System.Text;
using SOLRANEX.UserManagement.DB;
using System.Linq;
using System.Threading.Tasks;
using Framework.Core;
using Common.DbPropertyLayer;
using MerchantManagement.BL.MerchantBL;
using MerchantManagement;
using SOLRANEX.Utilities;
using Common.Constants;

namespace SOLRANEX.ApprovalPipelineManagement
{
    /// <summary>
    /// Binds the generic operation to the standard request and response messages, so it can be used
    /// without type arguments.
    /// </summary>
    public  class SearchApprovalBatch :SearchApprovalBatch<SearchApprovalBatchReq, SearchApprovalBatchRes> 
    {
    }
    public class SearchApprovalBatch<T, R> : TransformOperationBase<T, R>
        where T : SearchApprovalBatchReq, new()
        where R : SearchApprovalBatchRes, new()
    {
        public override string ReportFileName => "ApprovalBatchReport";

        protected override void Execute(T requestParameter, R responseParameter)
        {
            Task task = Task.Run(() =>
            {
                int decimalFraction = 2;
                // Follows the merchant to its settlement record and then to that record's
                // currency; the cast of SettlementId to long needs the merchant to have one set.
                if (profile.MerchantRefId.HasValue)
                {
                    Common.DbPropertyLayer.Merchant merchant = SOLRANEX.DBHelper.MerchantDBHelper.GetMerchant(Convert.ToInt64(profile.MerchantRefId), false);
                    Common.DbPropertyLayer.MerchantSettlement _ms = SOLRANEX.DBHelper.MerchantSettlementDBHelper.GetMerchantSettlement((long)merchant.SettlementId);
                    decimalFraction = CurrencyManagement.GetDecimalFraction(Convert.ToInt32(_ms.SettCurrency));
                }

                var totalCount = 0;
                responseParameter.ApprovalBatch = ApprovalBatchDBHelper.SearchApprovalBatch(requestParameter);
                if (responseParameter.ApprovalBatch != null && responseParameter.ApprovalBatch.Any())
                {
                    // The first row carries the overall total for the search; with no rows the
                    // total stays 0.
                    totalCount = responseParameter.ApprovalBatch.First().TotalCount;
                }

                // A missing StatusId and 0 are treated alike.
                if (!requestParameter.StatusId.HasValue || requestParameter.StatusId.Value == 0)
                {
                    // Rewrites the request into an unpaged, status-0 query. This happens after the
                    // paged search above has run; moving it earlier would make that search return
                    // every row. The caller's request keeps these changed values.
                    requestParameter.DisplayStart = 0;
                    requestParameter.DisplayLength = int.MaxValue;
                    requestParameter.StatusId = 0;
                    responseParameter.ApprovalBatchWaitingIds = ApprovalBatchDBHelper.SearchApprovalBatchIds(requestParameter);
                }

                responseParameter.TotalCount = totalCount;
                responseParameter.DecimalFraction = decimalFraction;
                if (requestParameter.IsForExport)
                {
                    // Called only after all response fields are set, because the export reads
                    // ApprovalBatch from the response.
                    CallGetAndSaveExportFile(requestParameter, responseParameter);
                }

            });
            // Export requests return without waiting, so Success is set before the background
            // export has finished.
            if (!requestParameter.IsForExport)
                task.Wait();

            responseParameter.Success = SuccessEnum.Success;

        }
       
        public override StringBuilder GetExportFile(T requestParameter, R responseParameter)
        {
            Dictionary<int, string> _resultStatuses = new Dictionary<int, string>();

            // Each batch maps to ten cells. An unknown Status gives an empty cell, Reject_Reason
            // is filled only for rejected batches, and Checker is empty when no checker name is
            // set.
            var records = responseParameter.ApprovalBatch.Select(b => new
            {
                b.ID,
                b.BatchNo,
                Action = b.IsSettle ? "Settle" : "Suspect",
                Maker = b.MakerName.UnicodeSpecialCharacters(),
                Checker = b.CheckerName!=null?b.CheckerName: string.Empty,
                Creation_Date = string.IsNullOrEmpty(b.CreateDate.ToString()) ? string.Empty: "\"" + b.CreateDate.Value.ToString("dddd, MMMM d,yyyy h:mm:ss tt") + "\"",
                CheckingDate = !b.UpdateDate.HasValue ? string.Empty : "\"" + b.UpdateDate.Value.ToString("dddd, MMMM d,yyyy h:mm:ss tt") + "\"",
                Status = b.Status == (int)ApprovalPipelineStatus.Approved ? "Approved" : b.Status == (int)ApprovalPipelineStatus.Rejected ? "Rejected" : b.Status == (int)ApprovalPipelineStatus.NotValid ? "Not Valid"  : b.Status == (int)ApprovalPipelineStatus.Waiting ? "Waiting" : string.Empty,
                Reject_Reason = b.Status == (int)ApprovalPipelineStatus.Rejected && !string.IsNullOrWhiteSpace(b.RejectReason) ? b.RejectReason.UnicodeSpecialCharacters() : string.Empty,
                MessageError = !string.IsNullOrWhiteSpace(b.MessageError) ? b.MessageError.UnicodeSpecialCharacters() : string.Empty
            });
            StringBuilder resultResponse = new StringBuilder();

            // Header order must match the ten placeholders in the row format below.
            resultResponse.AppendLine("Pipline ID,Batch No,Action,Maker,Checker User,Creation_Date,CheckingDate,Status,Reject_Reason,Errors");
            if (records.Any())
            {
                if (records.ToList().Count > 0)
                {
                    var cnt = 0;
                    foreach (var line in records)
                    {
                        cnt++;
                        resultResponse.AppendLine(string.Format("{0},{1},{2},{3},{4},{5},{6},{7},{8},{9}",
                            line.ID,
                            line.BatchNo,
                            line.Action,
                            line.Maker,
                            line.Checker,
                            line.Creation_Date,
                            line.CheckingDate,
                            line.Status,
                            line.Reject_Reason,
                            line.MessageError));
                    }
                }
            }
            return resultResponse;
        }

      
    }
}
