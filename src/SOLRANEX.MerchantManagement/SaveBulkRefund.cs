using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Common.Constants;
using Common.DbPropertyLayer;
using Common.Exceptions;
using Common.Message.MerchantMessages;
using Common.Message.mVisaMessages;
using Framework.Core;
using Framework.Definitions;
using Framework.Manager;
using SOLRANEX.DBHelper;
using SOLRANEX.mVisaManagement;

namespace SOLRANEX.MerchantManagement
{
    /// <summary>
    /// Refunds the valid rows of a validated bulk refund file, as its owner saves it: the file is marked Saving and kept
    /// in the cache of running files; in the background each valid row's transaction (its SystemReference) is refunded
    /// through P2MRefundService, the refund of an mVisa P2M payment, with the row's amount and reason, and the row keeps
    /// what came back. A file that StopSaveBulkRefund took out of the running list stops between rows; one that ran
    /// through ends Saved, or SavedWithFailures when a refund was refused.
    /// </summary>
    public class SaveBulkRefund<T, R> : TransformOperationBase<T, R>
        where T : SaveBulkRefundReq, new()
        where R : SaveBulkRefundRes, new()
    {
        private BulkRefundMaster bulkRefundMaster;
        private List<BulkRefundDetails> details;

        /// <summary>
        /// Runs before Execute and also loads the file's rows, so the rows refunded are the ones
        /// read here.
        /// </summary>
        protected override void ValidateRequest(T requestParameter)
        {
            if (requestParameter.BulkRefundMasterId <= 0)
                throw new SOLRANEXSystemException(MwServerConstants.InvalidRequest);
            bulkRefundMaster = BulkRefundMasterDBHelper.GetBulkRefundMaster(requestParameter.BulkRefundMasterId);
            if (bulkRefundMaster == null)
                throw new SOLRANEXSystemException("Bulk Refund Master File not Found");
            // Only the user who owns the file may save it, and the background run refunds as that
            // same user.
            if (bulkRefundMaster.UserId != profile.UserId)
                throw new SOLRANEXSystemException("User unAuthorized to save this bulk Refund file");
            // Stopped is accepted so a stopped file can be resumed. Rows already refunded or
            // refused no longer have Valid status and are skipped on the next run.
            if (bulkRefundMaster.Status != (int)BulkRefundMasterStatus.Valid && bulkRefundMaster.Status != (int)BulkRefundMasterStatus.PartialInvalid
                && bulkRefundMaster.Status != (int)BulkMerchantMasterStatus.Stopped)
                throw new SOLRANEXSystemException("This file is not enabled to save, Current status " + bulkRefundMaster.Status);
            details = BulkRefundDetailsDBHelper.GetBulkRefundDetails(null, bulkRefundMaster.Id);
        }

        protected override void Execute(T requestParameter, R responseParameter)
        {
            // Saving is stored and the entry cached before the background run starts, because each
            // row checks the cached entry for this status.
            bulkRefundMaster.Status = (int)BulkMerchantMasterStatus.Saving;
            bulkRefundMaster.UpdateDate = DateTime.Now;
            BulkRefundMasterDBHelper.SaveBulkRefundMaster(bulkRefundMaster);
            // Drops any earlier cache entry for this Id, so the list holds one entry per file.
            RemoveFromRunning();
            CacheManager.Instance.BulkRefundMasterList.Add(bulkRefundMaster);
            responseParameter.Success = SuccessEnum.Success;
            Task.Run(() => RefundRows());
        }

        private void RefundRows()
        {
            try
            {
                int failed = 0;
                foreach (var detail in details.Where(d => d.Status == (int)BulkRefundMasterStatus.Valid))
                {
                    // Read again before every row. Once the entry is gone or has left Saving, the
                    // method returns without saving the master or touching the cache, so both stay
                    // as they are.
                    var running = CacheManager.Instance.BulkRefundMasterList.FirstOrDefault(x => x.Id == bulkRefundMaster.Id);
                    if (running == null || running.Status != (int)BulkMerchantMasterStatus.Saving)
                        return;
                    if (!Refund(detail))
                        failed++;
                }
                bulkRefundMaster.Status = (int)(failed == 0 ? BulkMerchantMasterStatus.Saved : BulkMerchantMasterStatus.SavedWithFailures);
            }
            catch (Exception ex)
            {
                // Any exception, such as an unparsable SystemReference or amount on a row, ends
                // the whole run as Failed, and later rows are not tried.
                bulkRefundMaster.Status = (int)BulkMerchantMasterStatus.Failed;
                LogManager.LogException(ex.Message, ex);
            }
            bulkRefundMaster.UpdateDate = DateTime.Now;
            BulkRefundMasterDBHelper.SaveBulkRefundMaster(bulkRefundMaster);
            RemoveFromRunning();
        }

        private void RemoveFromRunning()
        {
            var cached = CacheManager.Instance.BulkRefundMasterList.FirstOrDefault(x => x.Id == bulkRefundMaster.Id);
            if (cached != null)
                CacheManager.Instance.BulkRefundMasterList.Remove(cached);
        }

        /// <summary>Refunds a row's transaction and keeps the answer on the row; true when the refund was made.</summary>
        private bool Refund(BulkRefundDetails detail)
        {
            var response = new P2MRefundService { IsBackgroundTask = true }.ExecuteOperation(new P2MRefundmVisaReq
            {
                CurrentUserId = bulkRefundMaster.UserId,
                Transaction = TransactionDBHelper.GetTransaction(Convert.ToInt64(detail.SystemReference)),
                Amount = decimal.Parse(detail.TransactionAmount),
                RefundTransactionDetails = new RefundTransactionDetails { RefundReason = detail.RefundReason, RefundUserCreatorId = bulkRefundMaster.UserId }
            });
            // Errors may be null, in which case the row's message is empty.
            bool refunded = response.Success == SuccessEnum.Success;
            detail.Status = (int)(refunded ? BulkMerchantDetailsStatus.Saved : BulkMerchantDetailsStatus.Error);
            detail.Message = refunded ? "Refunded" : string.Join(" ", response.Errors ?? new List<string>());
            detail.ExternalTxnId = response.ExternalTxnId;
            detail.UpdateDate = DateTime.Now;
            BulkRefundDetailsDBHelper.SaveBulkRefundDetails(detail);
            return refunded;
        }
    }
}
