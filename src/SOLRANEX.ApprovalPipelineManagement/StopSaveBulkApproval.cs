/*
 * Stops a running bulk approval batch at its owner's request. ValidateRequest loads the master
 * record into the BulkApprovalMaster property and checks the id, existence, ownership and status.
 * Execute then treats the cached BulkApprovalMasterList as the record of batches still running. It
 * relies on ValidateRequest having run first on the same instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;


using Common.Constants;
using Common.Exceptions;
using Common.Message.ApprovalPipelineMessages;
using Framework.Core;
using Framework.Manager;
using Framework.Definitions;

using Common.DbPropertyLayer;
using SOLRANEX.DBHelper;

namespace SOLRANEX.ApprovalPipelineManagement
{
    public class StopSaveBulkApproval : StopSaveBulkApproval<StopSaveBulkApprovalReq, StopSaveBulkApprovalRes> { }

    public class StopSaveBulkApproval<T, R> : TransformOperationBase<T, R>
        where T : StopSaveBulkApprovalReq, new()
        where R : StopSaveBulkApprovalRes, new()
    {
        /// <summary>
        /// Loaded in ValidateRequest and reused by Execute for the cache lookup and the save.
        /// </summary>
        private BulkApprovalMaster BulkApprovalMaster { get; set; }


        #region Validate & BeforeExecute & AfterExecute
        protected override void ValidateRequest(T requestParameter)
        {
            //Check BulkApprovalMasterId
            if (requestParameter.BulkApprovalMasterId <= 0)
            {
                // Ids of zero or below are rejected before any database lookup.
                throw new SOLRANEXSystemException(MwServerConstants.InvalidRequest);
            }

            BulkApprovalMaster = BulkApprovalMasterDBHelper.GetBulkApprovalMaster(requestParameter.BulkApprovalMasterId);
            if (BulkApprovalMaster == null)
            {
                throw new SOLRANEXSystemException("Bulk Approval Master File not Found");
            }
            // Only the user who created the batch may stop it.
            if (BulkApprovalMaster != null && BulkApprovalMaster.UserId != profile.UserId) //Check User id same as user
            {
                throw new SOLRANEXSystemException("User unAuthorized to save this bulk Approval file");
            }

            // Only a Resumed master can be stopped, while a master whose Status is null passes
            // this check.
            if (BulkApprovalMaster != null && BulkApprovalMaster.Status != (int)BulkApprovalMasterStatus.Resumed)
            {
                if (BulkApprovalMaster.Status != null)
                {
                    throw new SOLRANEXSystemException("This file is not enabled to stop execution, Current status " + ((BulkApprovalMasterStatus)BulkApprovalMaster.Status).ToString());
                }
            }
        }
        #endregion

        protected override void Execute(T requestParameter, R responseParameter)
        {
            //Bulk Master Found but not in the cache list. this means that the file already stopped.
            if (!CacheManager.Instance.BulkApprovalMasterList.Any(x => x.Id == BulkApprovalMaster.Id))
            {
                responseParameter.Errors = new List<string>();
                responseParameter.Errors.Add("This file execution already stopped before");

                responseParameter.Success = SuccessEnum.No;
            }
            else
            {
                // The stop is written to the database before the cache entry is swapped.
                BulkApprovalMaster.Status = (int)BulkApprovalMasterStatus.Stop;
                BulkApprovalMaster.UpdateDate = DateTime.Now;
                BulkApprovalMasterDBHelper.SaveBulkApprovalMaster(BulkApprovalMaster);


                // The cached entry is replaced by the record loaded in ValidateRequest, so the
                // cache now holds the Stop status and the current update date.
                BulkApprovalMaster oldBulk = CacheManager.Instance.BulkApprovalMasterList.FirstOrDefault(x => x.Id == BulkApprovalMaster.Id);
                CacheManager.Instance.BulkApprovalMasterList.Remove(oldBulk);
                CacheManager.Instance.BulkApprovalMasterList.Add(BulkApprovalMaster);

                responseParameter.Success = SuccessEnum.Yes;
            }
        }
    }
}
