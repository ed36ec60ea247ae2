/*
 * Loads one approval batch and a page of its detail rows, and for an approved batch also collects,
 * as JSON, the transaction ids of every matching row across all pages. Execute does the work on a
 * background task and waits for it only on on-screen requests. In export mode it first fills the
 * response and then calls the inherited export routine. GetExportFile turns the loaded detail rows
 * into CSV text with six columns.
 */
using SOLRANEX.DBHelper;
using Framework.Definitions;
using Common.Message.ApprovalPipelineMessages;
using SOLRANEX.ApprovalPipelineManagement.BL;
using System.Linq;
using Newtonsoft.Json;
using MerchantManagement.BL;
using System.Collections.Generic;
using System.Net.Mail;
using System.Text;
using Common.DbPropertyLayer;
using Common.Constants;
using Framework.Core;
using System.Threading.Tasks;
using SOLRANEX.UserManagement.BL;
using MerchantManagement.BL.MerchantBL;
using MerchantManagement;
using SOLRANEX.Utilities;

namespace SOLRANEX.ApprovalPipelineManagement
{
    public class SearchApprovalBatchDetail<T, R> : TransformOperationBase<T, R>
        where T : SearchApprovalBatchDetailReq, new()
        where R : SearchApprovalBatchDetailRes, new()
    {
        /// <summary>
        /// Fixed at 2 decimal places here; the same value goes to the response, to
        /// ConvertFromPiaster and into the export format string, which becomes N2.
        /// </summary>
        int decimalFraction = 2;

        public override string ReportFileName => "ApprovalBatchDetailReport";

        protected override void Execute(T requestParameter, R responseParameter)
        {
            Task task = Task.Run(() =>
            {
                var totalCount = 0;
                responseParameter.ApprovalBatch = ApprovalBatchDBHelper.GetApprovalBatch(requestParameter.BatchId);
                responseParameter.ApprovalBatchDetail = ApprovalBatchDetailDBHelper.SearchApprovalBatchDetail(requestParameter);

                if (responseParameter.ApprovalBatchDetail != null && responseParameter.ApprovalBatchDetail.Any())
                {
                    // The total for the whole search, not only this page, is read from the first
                    // row; with no rows it stays 0.
                    totalCount = responseParameter.ApprovalBatchDetail.First().TotalCount;
                    if (responseParameter.ApprovalBatch.Status == (int)ApprovalPipelineStatus.Approved)
                    {
                        // Paging is lifted so the second search returns every detail row of the
                        // batch. This changes the caller's request object, and it must stay after
                        // the paged search above, which has already used the original window.
                        requestParameter.DisplayLength = int.MaxValue;
                        requestParameter.DisplayStart = 0;
                        // Keeps settled rows for a settle batch and suspect rows for a suspect
                        // batch; for example, with IsSettle true, a row that is only IsSuspect is
                        // dropped. The result is a JSON array of objects holding TxnId and
                        // IsWithdrawal.
                        responseParameter.TxnIdsList = JsonConvert.SerializeObject(ApprovalBatchDetailDBHelper.SearchApprovalBatchDetail(requestParameter)
                             .Where(s => (s.IsSettled && responseParameter.ApprovalBatch.IsSettle)
                             || (s.IsSuspect && !responseParameter.ApprovalBatch.IsSettle)).Select(s => new { s.TxnId, s.IsWithdrawal }));
                    }
                }
                responseParameter.TotalCount = totalCount;
                responseParameter.DecimalFraction = decimalFraction;
                // The export runs inside the task, after TotalCount and DecimalFraction are set,
                // so it sees a complete response.
                if (requestParameter.IsForExport)
                {
                    CallGetAndSaveExportFile(requestParameter, responseParameter);
                }

            });
            // Export requests return without waiting, so Success is set while the background work
            // may still be running; on-screen requests wait so the response is filled before
            // returning.
            if (!requestParameter.IsForExport)
                task.Wait();

            responseParameter.Success = SuccessEnum.Success;
        }

        public override StringBuilder GetExportFile(T requestParameter, R responseParameter)
        {
            string numberFormat = "N" + decimalFraction;
            Dictionary<int, string> _resultStatuses = new Dictionary<int, string>();

            // The projection is lazy and is evaluated again on each enumeration below. Amounts
            // pass through ConvertFromPiaster and the N format, which can add group separators, so
            // each is wrapped in double quotes to stay one CSV field; for example, a converted
            // 1234567.5 with N2 gives "1,234,567.50" where commas group digits.
            var records = responseParameter.ApprovalBatchDetail.Select(b => new
            {
                b.TxnId,
                Merchant = (b.MerchantId + " " + b.MerchantName).UnicodeSpecialCharacters(),
                Terminal = b.TerminalId,
                NetAmount = "\"" + string.Format("{0:" + numberFormat + "}", AmountConverter.ConvertFromPiaster(b.NetAmount, decimalFraction)) + "\"",
                MDRCalcValue = "\"" + string.Format("{0:" + numberFormat + "}", AmountConverter.ConvertFromPiaster(b.MDRCalcValue, decimalFraction)) + "\"",
                ConsumerAmount = "\"" + string.Format("{0:" + numberFormat + "}", AmountConverter.ConvertFromPiaster(b.ConsumerAmount, decimalFraction)) + "\""
            });
            StringBuilder resultResponse = new StringBuilder();
            
            // Column order must match the six placeholders in the row format below.
            resultResponse.AppendLine("TxnId,Merchant,Terminal,NetAmount,MDRCalcValue,ConsumerAmount");
            if (records.Any())
            {
                if (records.ToList().Count > 0)
                {
                    var cnt = 0;
                    foreach (var line in records)
                    {
                        cnt++;
                        resultResponse.AppendLine(string.Format("{0},{1},{2},{3},{4},{5}",
                            line.TxnId,
                            line.Merchant,
                            line.Terminal,
                            line.NetAmount,
                            line.MDRCalcValue,
                            line.ConsumerAmount));
                    }
                }
            }
            return resultResponse;
        }

    }
}
