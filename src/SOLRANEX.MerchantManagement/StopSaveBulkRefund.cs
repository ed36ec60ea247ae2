/*
 * Stops the pending save of a bulk refund file. ValidateRequest looks up the BulkRefundMaster by
 * id and requires that it exists, belongs to the requesting user and has status Saved or
 * SavedWithFailures, then stores it for Execute. Execute answers Failure with one error message
 * when the file is missing from the cached BulkRefundMasterList. Otherwise it sets the file to
 * Stopped with the current time, saves it and replaces the cached entry with this object.
 */
using Common.Constants;
using Common.DbPropertyLayer.Procedures;
using Common.Message.MerchantMessages;
using Framework.Core;
using Framework.Definitions;
using Framework.Manager;
using SOLRANEX.DBHelper;
using System;
using System.Linq;
using Common.DbPropertyLayer;

namespace SOLRANEX.MerchantManagement
{
    public class StopSaveBulkRefund : StopSaveBulkRefund<StopSaveBulkRefundReq, StopSaveBulkRefundRes>
    {
    }

    public class StopSaveBulkRefund<T, R> : TransformOperationBase<T, R>
        where T : StopSaveBulkRefundReq, new()
        where R : StopSaveBulkRefundRes, new()
    {
        /// <summary>
        /// Filled by ValidateRequest and read by Execute, so the two must run in that order on one
        /// instance.
        /// </summary>
        private BulkRefundMaster BulkRefundMaster { get; set; }

        protected override void ValidateRequest(T requestParameter)
        {
            if (requestParameter.BulkRefundMasterId <= 0)
            {
                throw new Common.Exceptions.SOLRANEXSystemException(MwServerConstants.InvalidRequest);
            }

            BulkRefundMaster = BulkRefundMasterDBHelper.GetBulkRefundMaster(requestParameter.BulkRefundMasterId);

            if(BulkRefundMaster == null)
            {
                throw new Common.Exceptions.SOLRANEXSystemException("Bulk Refund Master File not Found");
            }

            if(BulkRefundMaster != null && BulkRefundMaster.UserId != profile.UserId)
            {
                throw new Common.Exceptions.SOLRANEXSystemException("User unAuthorized to save this bulk Refund file");
            }

            // Unlike the merchant and R2P variants, a file saved with failures may also be
            // stopped; a null status passes as well.
            if(BulkRefundMaster != null && BulkRefundMaster.Status != (int)Common.Constants.BulkMerchantMasterStatus.Saved && BulkRefundMaster.Status != (int)Common.Constants.BulkMerchantMasterStatus.SavedWithFailures)
            {
                if(BulkRefundMaster.Status.HasValue)
                            throw new Common.Exceptions.SOLRANEXSystemException("This file is not enabled to stop execution, Current status " + ((Common.Constants.BulkMerchantMasterStatus)BulkRefundMaster.Status.Value).ToString());
            }
        }
		
		/// <summary>
		/// The cache lookup decides whether the file is still running, so a record that was stopped
		/// earlier and removed from the list is reported as already stopped.
		/// </summary>
		protected override void Execute(T requestParameter, R responseParameter)
        {
            if (!CacheManager.Instance.BulkRefundMasterList.Any(x => x.Id == BulkRefundMaster.Id))
            {
                responseParameter.Errors = new System.Collections.Generic.List<string>();
                responseParameter.Errors.Add("This file execution already stopped before");
                responseParameter.Success = SuccessEnum.Failure;
                return;
            }
            else
            {
                BulkRefundMaster.Status = (int)Common.Constants.BulkMerchantMasterStatus.Stopped;
                BulkRefundMaster.UpdateDate = DateTime.Now;
                BulkRefundMasterDBHelper.SaveBulkRefundMaster(BulkRefundMaster);
                // Removing the found instance and adding the saved one keeps a single cache entry
                // for this id, now in Stopped status.
                var masterToRemove = CacheManager.Instance.BulkRefundMasterList.FirstOrDefault(x => x.Id == BulkRefundMaster.Id);
                CacheManager.Instance.BulkRefundMasterList.Remove(masterToRemove);
                CacheManager.Instance.BulkRefundMasterList.Add(BulkRefundMaster);
            }

            responseParameter.Success = SuccessEnum.Success;
        }
    }
}
