/*
 * Stops the pending save of a bulk R2P file, in the same two steps as the merchant variant.
 * ValidateRequest fetches the BulkR2PMaster for the given id and throws unless it exists, was
 * uploaded by the current profile's user and has the Saved status, with status values read through
 * BulkMerchantMasterStatus. Execute reports Failure with an error message when the file is no
 * longer in the cached BulkR2PMasterList. Otherwise it persists the file as Stopped and puts the
 * updated object in the cache in place of the old entry.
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
    public class StopSaveBulkR2P : StopSaveBulkR2P<StopSaveBulkR2PReq, StopSaveBulkR2PRes>
    {
    }

    public class StopSaveBulkR2P<T, R> : TransformOperationBase<T, R>
        where T : StopSaveBulkR2PReq, new()
        where R : StopSaveBulkR2PRes, new()
    {
        /// <summary>
        /// Holds the record found by ValidateRequest; Execute assumes it is set.
        /// </summary>
        private BulkR2PMaster BulkR2PMaster { get; set; }

        protected override void ValidateRequest(T requestParameter)
        {
            if (requestParameter.BulkR2PMasterId <= 0)
            {
                throw new Common.Exceptions.SOLRANEXSystemException(MwServerConstants.InvalidRequest);
            }

            BulkR2PMaster = BulkR2PMasterDBHelper.GetBulkR2PMaster(requestParameter.BulkR2PMasterId);

            if(BulkR2PMaster == null)
            {
                throw new Common.Exceptions.SOLRANEXSystemException("Bulk R2P Master File not Found");
            }

            if(BulkR2PMaster != null && BulkR2PMaster.UserId != profile.UserId)
            {
                throw new Common.Exceptions.SOLRANEXSystemException("User unAuthorized to save this bulk R2P file");
            }

            // Only a non-null status other than Saved is rejected; a record with no status may
            // still be stopped.
            if(BulkR2PMaster != null && BulkR2PMaster.Status != (int)Common.Constants.BulkMerchantMasterStatus.Saved)
            {
                if(BulkR2PMaster.Status.HasValue)
                            throw new Common.Exceptions.SOLRANEXSystemException("This file is not enabled to stop execution, Current status " + ((Common.Constants.BulkMerchantMasterStatus)BulkR2PMaster.Status.Value).ToString());
            }
        }
		
		protected override void Execute(T requestParameter, R responseParameter)
        {
            // Absence from the cache list is taken to mean execution has already been stopped.
            if (!CacheManager.Instance.BulkR2PMasterList.Any(x => x.Id == BulkR2PMaster.Id))
            {
                responseParameter.Errors = new System.Collections.Generic.List<string>();
                responseParameter.Errors.Add("This file execution already stopped before");
                responseParameter.Success = SuccessEnum.Failure;
                return;
            }
            else
            {
                BulkR2PMaster.Status = (int)Common.Constants.BulkMerchantMasterStatus.Stopped;
                BulkR2PMaster.UpdateDate = DateTime.Now;
                BulkR2PMasterDBHelper.SaveBulkR2PMaster(BulkR2PMaster);
                var masterToRemove = CacheManager.Instance.BulkR2PMasterList.FirstOrDefault(x => x.Id == BulkR2PMaster.Id);
                CacheManager.Instance.BulkR2PMasterList.Remove(masterToRemove);
                CacheManager.Instance.BulkR2PMasterList.Add(BulkR2PMaster);
            }

            responseParameter.Success = SuccessEnum.Success;
        }
    }
}
