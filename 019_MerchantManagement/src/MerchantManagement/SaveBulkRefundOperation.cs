using System;
using System.Linq;
using Common.Constants;
using Common.DbPropertyLayer;
using Common.Exceptions;
using Common.Message.MerchantMessages;
using Framework.Core;
using Framework.Definitions;
using Framework.Manager;
using SOLRANEX.DBHelper;

namespace SOLRANEX.MerchantManagement
{
    /// <summary>
    /// Starts the refunds of a validated bulk refund file: its owner saves it, it is marked Saving and kept in the
    /// cache of running files (StopSaveBulkRefund stops it there).
    /// </summary>
    public class SaveBulkRefund<T, R> : TransformOperationBase<T, R>
        where T : SaveBulkRefundReq, new()
        where R : SaveBulkRefundRes, new()
    {
        private BulkRefundMaster bulkRefundMaster;

        protected override void ValidateRequest(T requestParameter)
        {
            if (requestParameter.BulkRefundMasterId <= 0)
                throw new SOLRANEXSystemException(MwServerConstants.InvalidRequest);
            bulkRefundMaster = BulkRefundMasterDBHelper.GetBulkRefundMaster(requestParameter.BulkRefundMasterId);
            if (bulkRefundMaster == null)
                throw new SOLRANEXSystemException("Bulk Refund Master File not Found");
            if (bulkRefundMaster.UserId != profile.UserId)
                throw new SOLRANEXSystemException("User unAuthorized to save this bulk Refund file");
            if (bulkRefundMaster.Status != (int)BulkRefundMasterStatus.Valid && bulkRefundMaster.Status != (int)BulkRefundMasterStatus.PartialInvalid
                && bulkRefundMaster.Status != (int)BulkMerchantMasterStatus.Stopped)
                throw new SOLRANEXSystemException("This file is not enabled to save, Current status " + bulkRefundMaster.Status);
        }

        protected override void Execute(T requestParameter, R responseParameter)
        {
            bulkRefundMaster.Status = (int)BulkMerchantMasterStatus.Saving;
            bulkRefundMaster.UpdateDate = DateTime.Now;
            BulkRefundMasterDBHelper.SaveBulkRefundMaster(bulkRefundMaster);
            var cached = CacheManager.Instance.BulkRefundMasterList.FirstOrDefault(x => x.Id == bulkRefundMaster.Id);
            if (cached != null)
                CacheManager.Instance.BulkRefundMasterList.Remove(cached);
            CacheManager.Instance.BulkRefundMasterList.Add(bulkRefundMaster);
            responseParameter.Success = SuccessEnum.Success;
        }
    }
}
