/*
 * Stops the pending save of a bulk merchant file. ValidateRequest loads the master record by id
 * and requires that it exists, belongs to the calling user and is in Saved status, keeping it in
 * BulkMerchantMaster. Execute works on that stored record, so it relies on ValidateRequest having
 * run first on the same instance. Execute treats the cached BulkMerchantMasterList as the list of
 * files still running: a missing entry means the file was already stopped, and otherwise the
 * record is saved as Stopped and its cache entry is swapped for the updated object.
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
    public class StopSaveBulkMerchant : StopSaveBulkMerchant<StopSaveBulkMerchantReq, StopSaveBulkMerchantRes>
    {
    }

    public class StopSaveBulkMerchant<T, R> : TransformOperationBase<T, R>
        where T : StopSaveBulkMerchantReq, new()
        where R : StopSaveBulkMerchantRes, new()
    {
        /// <summary>
        /// Set by ValidateRequest and read by Execute without reloading.
        /// </summary>
        private BulkMerchantMaster BulkMerchantMaster { get; set; }

        protected override void ValidateRequest(T requestParameter)
        {
            if (requestParameter.BulkMerchantMasterId <= 0)
            {
                throw new Common.Exceptions.SOLRANEXSystemException(MwServerConstants.InvalidRequest);
            }

            BulkMerchantMaster = BulkMerchantMasterDBHelper.GetBulkMerchantMaster(requestParameter.BulkMerchantMasterId);

            if(BulkMerchantMaster == null)
            {
                throw new Common.Exceptions.SOLRANEXSystemException("Bulk Merchant Master File not Found");
            }

            if(BulkMerchantMaster != null && BulkMerchantMaster.UserId != profile.UserId)
            {
                throw new Common.Exceptions.SOLRANEXSystemException("User unAuthorized to save this bulk merchant file");
            }

            // A record whose status is null passes, since only a set status other than Saved
            // throws; the message names that status from the enum.
            if(BulkMerchantMaster != null && BulkMerchantMaster.Status != (int)Common.Constants.BulkMerchantMasterStatus.Saved)
            {
                if(BulkMerchantMaster.Status.HasValue)
                            throw new Common.Exceptions.SOLRANEXSystemException("This file is not enabled to stop execution, Current status " + ((Common.Constants.BulkMerchantMasterStatus) BulkMerchantMaster.Status.Value).ToString());
            }
        }
		
		protected override void Execute(T requestParameter, R responseParameter)
        {
            if (!CacheManager.Instance.BulkMerchantMasterList.Any(x => x.Id == BulkMerchantMaster.Id))
            {
                responseParameter.Errors = new System.Collections.Generic.List<string>();
                responseParameter.Errors.Add("This file execution already stopped before");
                responseParameter.Success = SuccessEnum.Failure;
                return;
            }
            else
            {
                // The database is updated first and the cache entry is replaced afterwards, so the
                // cached object carries the Stopped status and the new update date.
                BulkMerchantMaster.Status = (int)Common.Constants.BulkMerchantMasterStatus.Stopped;
                BulkMerchantMaster.UpdateDate = DateTime.Now;
                BulkMerchantMasterDBHelper.SaveBulkMerchantMaster(BulkMerchantMaster);
                var masterToRemove = CacheManager.Instance.BulkMerchantMasterList.FirstOrDefault(x => x.Id == BulkMerchantMaster.Id);
                CacheManager.Instance.BulkMerchantMasterList.Remove(masterToRemove);
                CacheManager.Instance.BulkMerchantMasterList.Add(BulkMerchantMaster);
            }

            responseParameter.Success = SuccessEnum.Success;
        }
    }
}
