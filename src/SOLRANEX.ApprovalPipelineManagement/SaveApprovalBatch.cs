/*
 * Creates an approval batch from a comma-separated list of transaction ids. The batch header is
 * saved synchronously, and its generated id and batch number are returned. A Hangfire background
 * job then inserts one detail row per id and updates the batch's total net amount. The header must
 * be saved first because SaveDetails needs its id.
 */
using Common.Constants;
using Common.DbPropertyLayer;
using Common.Exceptions;
using Common.Message.ApprovalPipelineMessages;
using Framework.Core;
using Framework.Manager;
using Hangfire;
using SOLRANEX.DBHelper;
using System;
using System.Data;

namespace SOLRANEX.ApprovalPipelineManagement
{
    public class SaveApprovalBatch : SaveApprovalBatch<SaveApprovalBatchReq, SaveApprovalBatchRes>
    {
        public SaveApprovalBatch() { }
    }

    public class SaveApprovalBatch<T, R> : TransformOperationBase<T, R>
        where T : SaveApprovalBatchReq, new()
        where R : SaveApprovalBatchRes, new()
    {
        protected override void Execute(T requestParameter, R responseParameter)
        {
            // Split keeps empty segments, so "1,2," gives a Count of 3. Bad entries only fail
            // later in the job, after this request has already succeeded.
            string[] list = requestParameter.TxnList.Split(',');
            try
            {
                // BatchNo is the local time to the second in yyMMddHHmmss form, so two batches
                // created in the same second share a BatchNo.
                ApprovalBatch obj = new ApprovalBatch()
                {
                    BatchNo = DateTime.Now.ToString("yyMMddHHmmss"),
                    Count = list.Length,
                    CreateDate = DateTime.Now,
                    Status = 0,
                    MakerId = profile.UserId,
                    IsSettle = requestParameter.IsSettle,
                    ParentId = requestParameter.ParentId
                };
                int id = ApprovalBatchDBHelper.SaveApprovalBatch(obj);
                // Hangfire serializes the list and id and runs SaveDetails later, so the response
                // returns before any detail rows exist.
                BackgroundJob.Enqueue(() => SaveDetails(list, id));
                responseParameter.TicketId = Convert.ToInt64(id);
                responseParameter.BatchNo = obj.BatchNo;
                responseParameter.Success = Framework.Definitions.SuccessEnum.SUCCESS;
            }
            catch (Exception)
            {
                // Any failure here, including one from the database helper, becomes a generic
                // InvalidRequest system exception.
                throw new SOLRANEXSystemException(MwServerConstants.InvalidRequest);
            }
        }
        
        public void SaveDetails(string[] list, int id)
        {
            try
            {
                // A single-column table of longs, with one row per id, is passed to both helpers;
                // the detail insert runs before the net amount update.
                DataTable dt = new DataTable("MerchantIDList");
                dt.Columns.Add("ID", typeof(long));
                foreach (string val in list)
                {
                    dt.Rows.Add(Convert.ToInt64(val));
                }
                ApprovalBatchDetailDBHelper.SaveBulkApprovalBatchDetail(dt, id, 1);
                ApprovalBatchDBHelper.UpdateApprovalBatchTotalNetAmount(dt, id);
            }
            catch (Exception ex)
            {
                // The exception is logged and rethrown so that the background job fails.
                LogManager.LogException(ex);
                throw ex;
            }
        }
    }
}
